/*
 * Shows a popup list of goods, each row a goods id with a count, placed beside the screen point
 * that opened it. OpenWithDropId loads the rows from drop data and OpenWithGoods takes them
 * directly. Both store the click position and then call OpenView. Once the view is open,
 * HandleAfterOpenView moves the panel to keep its background on screen and then fills the grid.
 */
using UnityEngine;
using XLua;
using com.game.module;
using com.game.module.test;
using com.game.manager;
using com.game.consts;

[Hotfix(HotfixFlag.Stateless)]
public class GoodsPackageView : BaseView<GoodsPackageView>
{
    private GameObject go_root;
    private UILabel lab_title;
    private UISprite sp_bg;
    private UIGrid grid;
    private GameObject temp_item;
    private UIScrollView sv_;
    private uint dropId;
    private Vector3 clickPos;
    private float btnWidth;
    /// <summary>
    /// Each row is read with the goods id at index 0 and the count at index 1. A null array leaves
    /// every grid child hidden.
    /// </summary>
    private uint[][] goodsInfo;

    public override string url
    {
        get
        {
            return "UI/Bingo/GoodsPackageView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    protected override void Init()
    {
        base.Init();
        fdi = this.FindInChild<Button>("btn_close");
        fdi.onClick = OnCloseBtnClick;
        go_root = FindChild("go_root");
        lab_title = go_root.FindInChild<UILabel>("lab_title");
        sp_bg = go_root.FindInChild<UISprite>("bg");
        sv_ = go_root.FindInChild<UIScrollView>("list/sv_");
        grid = sv_.gameObject.FindInChild<UIGrid>("grid");
        temp_item = go_root.FindChild("temp_item");
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// The fields are stored before OpenView because HandleAfterOpenView reads clickPos and
    /// goodsInfo once the view opens.
    /// </summary>
    public void OpenWithDropId(uint dropId, Vector3 clickPos, float btnWidth)
    {
        this.dropId = dropId;
        goodsInfo = BaseDataMgr.instance.GetDropItems(dropId, true);
        this.clickPos = clickPos;
        this.btnWidth = btnWidth;
        OpenView();
    }

    public void OpenWithGoods(uint[][] goodsInfo, Vector3 clickPos, float btnWidth)
    {
        this.goodsInfo = goodsInfo;
        this.clickPos = clickPos;
        this.btnWidth = btnWidth;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        AdjustPos();
        ShowItems(dropId);
    }

    private void ShowItems(uint dropId)
    {
        sv_._Reset_();
        int validCnt = 0;
        if(goodsInfo != null)
        {
            for(int i=0; i<goodsInfo.Length; ++i)
            {
                Transform t;
                // Row i reuses the grid child at the same position when one exists and clones
                // temp_item only past the end. Repeated openings therefore never hold more
                // children than the longest list shown.
                if (validCnt < grid.transform.childCount)
                {
                    t = grid.transform.GetChild(validCnt);
                    t.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject bagItemClone = GameObject.Instantiate(temp_item);
                    t = bagItemClone.transform;
                    grid.transform.AddChild(t, true);
                }
                validCnt++;
                ItemContainer ic = t.GetComponent<ItemContainer>();
                if (ic == null)
                {
                    ic = t.gameObject.AddComponent<ItemContainer>();
                }
                ic.initContainer();
                ic.setGoods(goodsInfo[i][0], 0, true);
                ic.SetBind(0);
                ic.updateGoodsSprite();
                // A count of 0 or 1 leaves the number empty, and a count of 3 shows "3".
                t.Find("lab_num").GetComponent<UILabel>().text = goodsInfo[i][1] > 1 ? goodsInfo[i][1].ToString() : string.Empty;
                t.Find("lab_name").GetComponent<UILabel>().text = GoodsConst.GetItemName(goodsInfo[i][0], true);
            }
        }
        // Surplus children are hidden from the last one backwards. With 5 children and 3 goods,
        // children 4 and 3 are hidden.
        int childCount = grid.transform.childCount;
        while (validCnt < childCount)
        {
            childCount--;
            grid.transform.GetChild(childCount).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
    }

    /// <summary>
    /// Works in the local units of ViewTree's transform, where the visible screen spans plus or
    /// minus half its size divided by scale.
    /// </summary>
    private void AdjustPos()
    {
        go_root.transform.position = clickPos;
        Vector3 tempPos = clickPos;
        Vector3 fix = go_root.transform.localPosition;
        fix.z = 0;
        go_root.transform.localPosition = fix;
        tempPos = ViewTree.go.transform.InverseTransformPoint(tempPos);
        tempPos.z = 0;
        float scale = 1;
        UIRoot root = ViewTree.go.transform.GetComponentInParent<UIRoot>();
        if (root != null)
        {
            // Scale converts pixels to UI units. A 1080 pixel tall screen with manualHeight 720
            // gives scale 1.5, so a 1920 pixel width becomes a half-width of 640 units.
            scale = Screen.height / (float)root.manualHeight;
        }
        Vector3 p1 = tempPos;
        // Shifts right when a full background width fits right of the point, otherwise left when a
        // full width fits left of it. With half-width 640, width 300 and x 500, 800 exceeds 640
        // but 200 fits, so x becomes 350.
        if (tempPos.x + sp_bg.width <= Screen.width * 0.5f / scale)
        {
            p1.x += sp_bg.width * 0.5f;
        }
        else if (tempPos.x - sp_bg.width >= -Screen.width * 0.5f / scale)
        {
            p1.x -= sp_bg.width * 0.5f;
        }
        else
        {
            // The terms cancel here, so x lands exactly on the right edge, at the half-width.
            p1.x += sp_bg.width * 0.5f - ((tempPos.x + sp_bg.width * 0.5f) - Screen.width * 0.5f / scale);
        }

        // The panel is raised by half its height when its top and bottom both fit. If only the
        // bottom overflows, y becomes height minus half-height; if the top overflows, y ends at
        // the half-height.
        if (tempPos.y + sp_bg.height * 0.5f <= Screen.height * 0.5f / scale)
        {
            if (tempPos.y - sp_bg.height * 0.5f >= -Screen.height * 0.5f / scale)
                p1.y += sp_bg.height * 0.5f;
            else
                p1.y += sp_bg.height * 0.5f - ((tempPos.y - sp_bg.height * 0.5f) + Screen.height * 0.5f / scale);
        }
        else
        {
            p1.y += sp_bg.height * 0.5f - ((tempPos.y + sp_bg.height * 0.5f) - Screen.height * 0.5f / scale);
        }
        go_root.transform.localPosition = p1;
    }
}
