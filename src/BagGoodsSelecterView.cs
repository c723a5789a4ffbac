/*
 * Lets the player pick bag entries whose goods ids are in a requested list, and hands the picks
 * back through a callback. OpenView stores the request (wanted goods ids, a slot index, the
 * callback and the pairs already taken) before opening. HandleAfterOpenView then closes at once if
 * no list was given, or fills the grid through Show. Item clicks toggle entry ids in
 * selectPosList, limited by IsMax, and the OK button turns those ids into key/value pairs for the
 * callback. HandleBeforeCloseView drops the index, list, callback and ticks so the next OpenView
 * starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.data;
using com.game.Public.Message;


public class BagGoodsSelecterView : BaseView<BagGoodsSelecterView>
{
    Button btn_close;
    Button btn_OK;
    UILabel lab_none;

    GameObject go_title;
    UILabel lab_title;

    GameObject temp_const;
    UIScrollView sv_;
    UIGrid grid_;

    GameObject go_resolve;
    UILabel lab_bloodClipName;
    UILabel lab_bloodClipNum;
    UILabel lab_resolveDesc;

    /// <summary>
    /// Goods ids the caller accepts. Show lists only bag entries whose goodsId is in here, and
    /// IsMax uses its count as the limit on distinct kinds. Null means nothing to pick, so the view
    /// closes as soon as it opens.
    /// </summary>
    private List<uint> targetList;
    private int targetIndex;
    /// <summary>
    /// Entry ids of the ticked items (each entry's id, not its goodsId), in click order. The list
    /// is cleared both on open and on close.
    /// </summary>
    private List<uint> selectPosList = new List<uint>();
    private System.Action<int, List<PCustomDataType.PKeyValue>> callback;
    /// <summary>
    /// Pairs the caller has already taken. Any bag entry whose id equals one of their keys is left
    /// out of the list.
    /// </summary>
    private List<PCustomDataType.PKeyValue> selected;

    public override string url
    {
        get
        {
            return "UI/Role/BagGoodsSelecterView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        btn_close = FindInChild<Button>("btn_close");
        btn_OK = FindInChild<Button>("root/btn_OK");
        lab_none = FindInChild<UILabel>("root/lab_none");

        go_title = FindChild("root/go_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");

        temp_const = FindChild("root/temp_const");
        sv_ = FindInChild<UIScrollView>("root/list/sv_");
        grid_ = FindInChild<UIGrid>("root/list/sv_/grid_");

        go_resolve = FindChild("root/go_resolve");
        lab_bloodClipName = FindInChild<UILabel>("root/go_resolve/lab_bloodClipName");
        lab_bloodClipNum = FindInChild<UILabel>("root/go_resolve/lab_bloodClipNum");
        lab_resolveDesc = FindInChild<UILabel>("root/go_resolve/lab_resolveDesc");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        sv_.movement = UIScrollView.Movement.Vertical;

        go_resolve.SetActive_EX(false);

        btn_close.onClick = OnClickClose;
        btn_OK.onClick = OnOKBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_title.text = "[62432b]物品选择器";
        lab_none.text = "[62432b]没有满足条件的物品";
        btn_OK.label.text = "确认选择";
    }

    /// <summary>
    /// The request is stored before base.OpenView is called, because HandleAfterOpenView closes the
    /// view when targetList is null and Show reads both targetList and selected.
    /// </summary>
    public void OpenView(List<uint> goods, int index, System.Action<int, List<PCustomDataType.PKeyValue>> callback, List<PCustomDataType.PKeyValue> selected)
    {
        targetIndex = index;
        targetList = goods;
        this.selected = selected;
        this.callback = callback;
        selectPosList.Clear();
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        if (targetList == null)
        {
            CloseView();
            return;
        }
        Show();
    }

    /// <summary>
    /// Drops the request and the callback so a closed view keeps no reference to the caller's
    /// delegate. The selected field is left as it is and is replaced by the next OpenView.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        targetIndex = 0;
        targetList = null;

        callback = null;
        selectPosList.Clear();
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Subscribed here and removed in CancelUpdateHandler with the same method, so the two must
        // stay paired.
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<GoodsMode>.Instance)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {

            }
        }
    }

    #region Private_Methods

    /// <summary>
    /// Builds one PKeyValue for each ticked entry still present in GoodsMode.AllDic, with key set
    /// to the entry id and val to its goodsId, and skips repeats of a key. It then calls the
    /// callback with the slot index from OpenView. With no callback, or with AllDic null or empty,
    /// nothing is reported but the view still closes. The callback must run before CloseView,
    /// because HandleBeforeCloseView sets callback to null.
    /// </summary>
    private void OnOKBtnClick(GameObject go)
    {
        if (callback != null)
        {
            var dic = Singleton<GoodsMode>.Instance.AllDic;
            if (dic != null && dic.Count > 0)
            {
                List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
                foreach (var id in selectPosList)
                {
                    if (dic.ContainsKey(id) && list.Find(o => o.key == dic[id].id) == null)
                    {
                        list.Add(new PCustomDataType.PKeyValue() { key = dic[id].id, val = dic[id].goodsId });
                    }
                }
                callback(targetIndex, list);
            }
        }
        CloseView();
    }

    /// <summary>
    /// Counts the distinct goodsIds among ticked entries that still exist in AllDic and adds the
    /// clicked goodsId if it is new. It returns true when that count exceeds targetList.Count. For
    /// example, if targetList holds A and B and the ticked entries are of kinds A and B, clicking
    /// another A entry still gives two kinds, which is not more than two, so the click is allowed.
    /// </summary>
    private bool IsMax(uint goodsId)
    {
        List<uint> tmp = new List<uint>();
        var dic = Singleton<GoodsMode>.Instance.AllDic;
        if (dic != null && dic.Count > 0)
        {
            foreach (var posId in selectPosList)
            {
                if (dic.ContainsKey(posId) && !tmp.Contains(dic[posId].goodsId))
                {
                    tmp.Add(dic[posId].goodsId);
                }
            }
        }
        if (!tmp.Contains(goodsId))
        {
            tmp.Add(goodsId);
        }
        return tmp.Count > targetList.Count;
    }

    /// <summary>
    /// The IsMax check runs before toggling, so it guards both ticking and unticking. A ticked
    /// entry's kind is already counted, so unticking it adds no new kind. The go_mark child shows
    /// the tick and is kept in step with selectPosList.
    /// </summary>
    private void OnItemBtnClick(GameObject go)
    {
        ItemContainer container = go.GetComponent<ItemContainer>();
        if (container != null && container.GoodsInfo != null)
        {
            if (IsMax(container.GoodsInfo.goodsId))
            {
                MessageManager.ShowError("需要物品种类已选满");
            }
            else
            {
                if (selectPosList.Contains(container.GoodsInfo.id))
                {
                    go.transform.Find("go_mark").gameObject.SetActive_EX(false);
                    selectPosList.Remove(container.GoodsInfo.id);
                }
                else
                {
                    selectPosList.Add(container.GoodsInfo.id);
                    go.transform.Find("go_mark").gameObject.SetActive_EX(true);
                }
            }
        }
    }

    /// <summary>
    /// Lists bag entries in AllDic order, reusing grid children by position and cloning temp_const
    /// only when there are more entries than children. Pass false to keep the current scroll
    /// position.
    /// </summary>
    private void Show(bool restSV = true)
    {
        if (restSV)
        {
            sv_._Reset_();
        }
        int index = 0;
        var dic = Singleton<GoodsMode>.Instance.AllDic;
        if (dic != null)
        {
            foreach (var kvp in dic)
            {
                // 已选定的
                if (selected.Find(o => o.key == kvp.Value.id) != null)
                {
                    continue;
                }
                var goods = kvp.Value;
                // 不是要选的物品
                if (!targetList.Contains(goods.goodsId))
                {
                    continue;
                }
                Transform item;
                // The child index follows the count of entries listed so far, so the nth listed
                // entry reuses grid child n when one exists.
                if (index < grid_.transform.childCount)
                {
                    item = grid_.transform.GetChild(index);
                    item.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = Instantiate(temp_const);
                    item = go.transform;
                    UtilsHelper.AddChild(grid_.transform, item, true);
                }
                index++;

                // 物品容器
                ItemContainer ic = item.gameObject.AddMissingComponent<ItemContainer>();
                // A reused child keeps its ItemContainer from an earlier Show, so the container is
                // re-initialised before the new goods are set.
                ic.initContainer();
                ic.setGoods(goods.goodsId, goods.id, true);
                ic.GoodsInfo = goods;
                ic.SetBind(goods.bind);
                ic.updateGoodsSprite();
                // The icon gets depth 1004 and the pzk background gets 1003, so the icon draws
                // above the background.
                ic.FindInChild<UISprite>("icon").depth = 1004;

                // 背景和边框
                UISprite bg = ic.FindInChild<UISprite>("pzk");
                bg.depth = 1003;
                bg.SetDimensions(70, 70);

                ic.FindChild("refine").SetActive(false);

                ic.isEnabled = true;
                // Only entries that are not IsBroken have their mask reset to white. Broken ones
                // keep whatever mask colour they already have.
                if (!ic.IsBroken)
                {
                    ic.setMaskColor(Color.white);
                }
                // Every listed item starts unticked, matching selectPosList, which OpenView
                // clears.
                item.Find("go_mark").gameObject.SetActive_EX(false);
                // onClick is assigned rather than added to, so reused children do not collect
                // duplicate handlers.
                item.GetComponent<Button>().onClick = OnItemBtnClick;
            }
        }
        // Hides surplus children from the last one backwards. With five children and three entries
        // listed, children 4 and then 3 are hidden.
        int childCount = grid_.transform.childCount;
        while (index < childCount)
        {
            grid_.transform.GetChild(--childCount).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        // The empty-state label shows only when no entry matched.
        lab_none.gameObject.SetActive_EX(index == 0);
    }
    #endregion
}
