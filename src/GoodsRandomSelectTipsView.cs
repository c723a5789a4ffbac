/*
 * A popup that lists the possible rewards of item 191200's drop table, with each reward's chance,
 * and offers an open button. The open button costs needCount of the needGoods item.
 * OpenView(goodsId, uid) stores the bag instance, and the base open then runs HandleAfterOpenView,
 * which calls Show and ShowItems to build the list. Init locates the widgets, and AfterInit binds
 * the clicks and reads the cost from the item's need_goods. Clicking open uses the goods through
 * GoodsControl when the player can pay; otherwise it opens the view that guides the player to the
 * cost item.
 */
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.consts;
using com.game.Public.Message;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GoodsRandomSelectTipsView : BaseView<GoodsRandomSelectTipsView>
{
    private Button btn_close;

    private GameObject go_title;
    private UITexture tex_title;
    private UILabel lab_title;

    private GameObject go_award;
    private UILabel lab_awardTitle;
    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;

    private GameObject go_markRoot;
    private GameObject go_selectMark;

    private Button btn_get;
    private UISprite sp_icon;
    private UILabel lab_price;

    private uint curGoodsId;
    private uint uid;//物品表中行id
    /// <summary>
    /// Reset on every OpenView and not read elsewhere in this class.
    /// </summary>
    private uint selectGoodsId;

    /// <summary>
    /// Cost item id and amount, parsed once in AfterInit from item 191200's need_goods.
    /// </summary>
    private uint needGoods;
    private int needCount;

    #region override property

    public override string url
    {
        get { return "UI/Tips/GoodsTips/GoodsRandomSelectTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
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
        get { return ShowTweenType.NORMAL; }
    }
    #endregion
    protected override void Init()
    {
        base.Init();      
        btn_close = FindInChild<Button>("btn_close");
        // Enlarging the close button's widget to 3000 by 3000 extends its hit area far beyond the
        // visible panel.
        btn_close.GetComponent<UIWidget>().width = 3000;
        btn_close.GetComponent<UIWidget>().height = 3000;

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
        sp_icon = FindInChild<UISprite>("root/btn_get/sp_icon");
        lab_price = FindInChild<UILabel>("root/btn_get/lab_price");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnClickClose;
        btn_get.onClick = OnOpenBtnClick;

        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(191200);
        // need_goods is read as "id,count"; the cost always comes from item 191200 and not from
        // curGoodsId.
        string[] infArr = StringUtils.GetValueListFromString(itemVo.need_goods, ',');
        needGoods = uint.Parse(infArr[0]);
        needCount = int.Parse(infArr[1]);       
        SysItemVo goodsItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(needGoods);
        // The button icon is set from the cost item's icon.
        btn_get.FindInChild<UISprite>("sp_icon").SetItemIcon(goodsItemVo.icon);
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(191200);
        lab_title.text = itemVo.name;
    }
    public void OpenView(uint goodsId,uint uid)
    {
        // Arguments are stored before the base OpenView so that Show, run after opening, can read
        // them.
        this.curGoodsId = goodsId;
        this.uid = uid;
        this.selectGoodsId = 0;
        OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();        
    }
    protected override void HandleBeforeCloseView()
    {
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

    void OnOpenBtnClick(GameObject go)
    {
        // A uid of 0 means there is no bag instance to use, so an error message is shown and the
        // view closes.
        if (uid > 0)
        {
            bool isCan = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoods) >= needCount;

            if (isCan)
            {
                // Using the goods closes the popup, while a shortfall leaves it open behind the
                // guide view.
                Singleton<GoodsControl>.Instance.UseGoods(uid,string.Empty);
                CloseView();
            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(needGoods);
            }
        }
        else
        {
            MessageManager.Show("数据异常");
            CloseView();
        }
    }
    void Show()
    {
        // The open button is hidden when no bag instance was given.
        btn_get.gameObject.SetActive_EX(uid != 0);
        bool isCan = Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoods) >= needCount;
        // When the player cannot pay, the amount is prefixed with an NGUI color tag; for example,
        // needCount 5 becomes "[fa0000]5".
        btn_get.FindInChild<UILabel>("lab_price").text = string.Format("{0}{1}", isCan ? string.Empty : "[fa0000]", needCount);
        ShowItems();
    }
    void ShowItems()
    {
        // Existing grid children are reused, new ones are cloned from temp_item, and any left over
        // are hidden at the end.
        sv_._Reset_();

        int count = 0;
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(191200);
        if (itemVo != null)
        {
            // The drop table is chosen by the server's opened-day count.
            uint dropId = GetDropId(itemVo.other, Singleton<LoginMode>.Instance.serverOpenedDay);
            SysDrop dropVo = BaseDataMgr.instance.GetDataById<SysDrop>(dropId);
            if (dropVo != null)
            {
                if (dropVo.drop_list != null)
                {
                    Transform item;
                    // Each drop entry is read as [goods id, amount, chance in hundredths of a
                    // percent].
                    foreach (uint[] drop in dropVo.drop_list)
                    {
                        item = null;
                        if (count < grid_.transform.childCount)
                        {
                            item = grid_.transform.GetChild(count);
                            item.gameObject.SetActive_EX(true);
                        }
                        else
                        {
                            GameObject newItem = UnityEngine.Object.Instantiate(temp_item);
                            item = newItem.transform;
                            UtilsHelper.AddChild(grid_.transform, item, true);
                            newItem.AddMissingComponent<UIDragScrollView>();
                        }
                        count++;
                        ItemContainer icon = item.gameObject.AddMissingComponent<ItemContainer>();
                        icon.initContainer();
                        uint goodsId = drop[0];
                        // Equipment in matched drops is shifted to the player's job, and ids
                        // ending in 1 also to sex. For example, id 201 with job 2 and sex 2
                        // becomes 201 + 100000 + 1 = 100202.
                        if (dropVo.MatchDrop && GoodsConst.IsEquip(goodsId))
                        {
                            goodsId += (uint)(((MeVo.instance.job - 1) * 100000) + (drop[0] % 10 == 1 ? (MeVo.instance.sex - 1) : 0));
                        }
                        icon.setGoods(goodsId, 0, true);
                        icon.SetBind(0);
                        icon.updateGoodsSprite();
                        // Amounts of 1 are left blank.
                        icon.labelNumber.text = drop[1] > 1 ? drop[1].ToString() : string.Empty;
                        // Chance 1250 is shown as 12.5%.
                        item.Find("lab_name").GetComponent<UILabel>().text = string.Format("概率:{0}%", drop[2]/100.0f);
                    }
                }
            }
        }
        int childCount = grid_.transform.childCount;
        // Children beyond the number of drops are hidden from the end backwards.
        while (count < childCount)
        {
            grid_.transform.GetChild(--childCount).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }
    /// <summary>
    /// 获取ID
    /// </summary>
    uint GetDropId(string str, int curDay)
    {
        // Entries are "day,dropId" pairs. An exact day match returns at once; otherwise the id of
        // the last well-formed entry is returned, or 0 if there is none. For example, with "1,500"
        // and "2,600", day 1 gives 500 and day 3 gives 600.
        string[] arr = StringUtils.GetValueListFromString1(str);
        uint retID = 0;
        if (arr != null)
        {
            foreach (string s in arr)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string[] single = s.Split(',');
                    if (single != null && 2 == single.Length)
                    {
                        int day = int.Parse(single[0]);
                        if (day == curDay)
                        {
                            return uint.Parse(single[1]);
                        }
                        retID = uint.Parse(single[1]);
                    }
                }
            }
        }
        return retID;
    }
}
