/*
 * Popup for a gift pack from which the player picks one item. The pack's other field is parsed as
 * a drop id, and each dropped item gets a grid row that is reused across opens. A uid of 0 makes
 * the view read-only: the get button and the row flags are hidden, and clicks do not select
 * anything. With a uid, a click moves a single shared mark object under the chosen row and records
 * selectGoodsId. The get button sends uid and selectGoodsId to GoodsLimitsShopControl.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.GoodsLimitsShop;
using com.game.Public.Message;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GoodsSelectTipsView : BaseView<GoodsSelectTipsView>
{
    //关闭按钮
    private Button btn_close;
    //描述文本
    private UILabel lab_desc;
    //标题
    private GameObject go_title;
    private UITexture tex_title;
    private UILabel lab_title;
    //礼包内容
    private GameObject go_award;
    private UILabel lab_awardTitle;
    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject go_markRoot;
    private GameObject go_selectMark;
    private Button btn_get;


    /// <summary>
    /// Set by OpenView(goodsId, uid) and cleared to 0 when closing.
    /// </summary>
    private uint curGoodsId;
    private uint uid;
    /// <summary>
    /// Id of the chosen drop item. 0 means nothing is selected.
    /// </summary>
    private uint selectGoodsId;

    public override string url
    {
        get
        {
            return "UI/Tips/GoodsTips/GoodsSelectTipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    protected override void Init()
    {
        base.Init();

        btn_close = FindInChild<Button>("btn_close");
        // Enlarges the close button's widget to 3000 by 3000, so its clickable area extends far
        // beyond the content.
        btn_close.GetComponent<UIWidget>().width = 3000;
        btn_close.GetComponent<UIWidget>().height = 3000;
        lab_desc = FindInChild<UILabel>("root/lab_desc");
        go_title = FindChild("root/go_title");
        tex_title = FindInChild<UITexture>("root/go_title/tex_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");
        go_award = FindChild("root/go_award");
        lab_awardTitle = FindInChild<UILabel>("root/go_award/lab_awardTitle");
        temp_item = FindChild("root/go_award/temp_item");
        sv_ = FindInChild<UIScrollView>("root/go_award/list/sv_");
        grid_ = FindInChild<UIGrid>("root/go_award/list/sv_/grid_");
        go_markRoot = FindChild("root/go_markRoot");
        go_selectMark = FindChild("root/go_markRoot/go_selectMark");
        btn_get = FindInChild<Button>("root/btn_get");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnClickClose;
        btn_get.onClick = OnGetBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_desc.text = string.Empty;

    }


    /// <summary>
    /// Clears any earlier selection before opening.
    /// </summary>
    public void OpenView(uint goodsId, uint uid)
    {
        curGoodsId = goodsId;
        this.uid = uid;
        selectGoodsId = 0;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();
    }

    protected override void HandleBeforeCloseView()
    {
        // Returns the shared mark to its root before closing. Otherwise it stays parented to a row
        // that may be hidden or reused for another item.
        UtilsHelper.AddChild(go_markRoot.transform, go_selectMark.transform, ignoreLayer: false);
        curGoodsId = 0;
        uid = 0;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();

    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();

    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }

    private void Show()
    {
        // Resets the scroll view to the start before the rows are filled.
        sv_._Reset_(Vector3.zero);
        btn_get.gameObject.SetActive_EX(uid != 0);
        
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(curGoodsId);
        lab_title.text = itemVo.name;
        lab_desc.text = "[8e4623]" + itemVo.desc;
        // itemVo.other must be a numeric string, because uint.Parse throws otherwise. Each drop
        // entry holds the item id at index 0 and the count at index 1.
        uint[][] items = BaseDataMgr.instance.GetDropItems(uint.Parse(itemVo.other), true);
        int i = 0;
        if (items != null)
        {
            foreach (uint[] item in items)
            {
                Transform tr_item = null;
                // Reuses an existing child by index. Only a newly instantiated row gets its click
                // handler, so handlers are never added twice.
                if (i < grid_.transform.childCount)
                {
                    tr_item = grid_.transform.GetChild(i);
                    tr_item.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_item);
                    tr_item = go.transform;
                    UtilsHelper.AddChild(grid_.transform, tr_item, true);
                    go.AddMissingComponent<UIDragScrollView>();
                    go.GetComponent<Button>().onClick = this.OnItemBtnClick;
                }
                i++;

                // The row name carries the item id so that OnItemBtnClick can parse it back.
                tr_item.name = item[0] + "";
                ItemContainer itemContainer = tr_item.Find("go_item").gameObject.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                itemContainer.setGoods(item[0], 0, true);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite();
                // Counts of 1 or less show no number.
                itemContainer.labelNumber.text = item[1] > 1 ? item[1].ToString() : string.Empty;
                tr_item.Find("lab_name").GetComponent<UILabel>().text = GoodsConst.GetGoods16Color(item[0]) + GoodsConst.GetGoodsName(item[0]);
                tr_item.Find("go_flag").gameObject.SetActive_EX(uid != 0);
            }
        }

        // Hides the rows left over from a longer earlier list. With 5 children and 3 items,
        // children 4 and 3 are hidden, and the loop stops when c reaches 3.
        int c = grid_.transform.childCount;
        while (i < c)
        {
            grid_.transform.GetChild(--c).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }

    /// <summary>
    /// Toggles the selection. Clicking the selected row clears it and returns the mark to its root.
    /// Clicking another row selects it and moves the mark under its go_flag. Names that do not
    /// parse are ignored.
    /// </summary>
    private void OnItemBtnClick(GameObject go)
    {
        if (uid > 0)
        {
            uint itemId = 0;
            if (uint.TryParse(go.name, out itemId))
            {
                if (itemId != selectGoodsId)
                {
                    selectGoodsId = itemId;
                    UtilsHelper.AddChild(go.transform.Find("go_flag"), go_selectMark.transform, true);
                }
                else
                {
                    selectGoodsId = 0;
                    UtilsHelper.AddChild(go_markRoot.transform, go_selectMark.transform, false);
                }

            }
        }
    }

    /// <summary>
    /// With no selection only a prompt is shown and the view stays open. A uid of 0 shows an error
    /// and closes.
    /// </summary>
    private void OnGetBtnClick(GameObject go)
    {
        if (uid > 0)
        {
            if (selectGoodsId == 0)
            {
                MessageManager.Show("请先选择一件物品哦！");
            }
            else
            {
                Singleton<GoodsLimitsShopControl>.Instance.Sen_5_42(uid, selectGoodsId);
                CloseView();
            }
        }
        else
        {
            MessageManager.Show("数据异常");
            CloseView();
        }
    }
}
