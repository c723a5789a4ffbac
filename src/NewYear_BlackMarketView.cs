/*
 * Draws from NewYearActivityMode and redraws the list on UPDATE_BLACKMARKET. ShowGoods names each
 * row object after its goods id. OnBuyBtnClick parses that name back from the button's parent to
 * build request 29_115, so the row name is the only link between a row and its purchase. The
 * scroll view is reset only on open, and update redraws keep the player's position. Update
 * refreshes the end countdown and the refresh countdown on a one-second realtime timer.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year black market page (hub entry 474): the goods on sale with the stock left and the
/// player's own buys left, a countdown to the next refresh and a paid refresh. Opening the page
/// asks the server for the market (op 0); the refresh button asks for a new set of goods (op 1).
/// </summary>
public class NewYear_BlackMarketView : BaseView<NewYear_BlackMarketView>
{
    private UILabel lab_endTime;
    private UILabel lab_refreshTime;
    private UILabel lab_refreshPrice;
    private Button btn_refresh;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject temp_item;

    private float timer;

    public override bool IsLazyUI { get { return true; } }

    public override int panelID { get { return (int)NewYearActivityMode.HHHD_List.GIFT_BLACKMARKET; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        lab_refreshTime = FindInChild<UILabel>("refresh/lab_refreshTime");
        lab_refreshPrice = FindInChild<UILabel>("refresh/lab_price");
        btn_refresh = FindInChild<Button>("refresh/btn_refresh");
        btn_refresh.onClick = OnRefreshBtnClick;
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        temp_item = FindChild("list/temp_item");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        // Passing true resets the scroll to its start. DataUpdated passes false instead.
        ShowList(true);
        // Cached goods stay visible until the answer redraws them.
        Singleton<NewYearActivityControl>.Instance.Request_29_114(0);
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (code == NewYearActivityMode.UPDATE_BLACKMARKET)
        {
            // false keeps the scroll where the player left it after a buy or refresh.
            ShowList(false);
        }
    }

    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowTimes();
        }
    }

    private void ShowTimes()
    {
        NewYearActivityMode mode = Singleton<NewYearActivityMode>.Instance;
        int now = ServerTime.Instance.Timestamp;
        // Both times are absolute server timestamps, and results below zero are clamped to zero.
        int end = (int)mode.BlackMarketOutTime() - now;
        int refresh = (int)mode.BlackMarketNextRefreshTime() - now;
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(end > 0 ? end : 0);
        lab_refreshTime.text = TimeUtil.GetTimeDdHhmmss(refresh > 0 ? refresh : 0);
    }

    private void ShowList(bool restSV)
    {
        if (restSV)
        {
            ExtendUtils._Reset_(sv_);
        }
        ShowTimes();
        lab_refreshPrice.text = Singleton<NewYearActivityMode>.Instance.BlackMarketRefreshPrice().ToString();

        List<PCustomDataType.PGiftBlackMarket> goods = Singleton<NewYearActivityMode>.Instance.GetBlackMarketGoodsList();
        // goods is indexed with the same i below, so the returned list must not hold more items
        // than count.
        int count = goods != null ? goods.Count : 0;
        List<GameObject> list = grid_.GetGameObjList(temp_item, count, true);
        for (int i = 0; i < list.Count; i++)
        {
            ShowGoods(list[i], goods[i]);
        }
    }

    private void ShowGoods(GameObject go, PCustomDataType.PGiftBlackMarket data)
    {
        // OnBuyBtnClick parses this name back, so renaming the row, or moving btn_buy out from
        // directly under it, stops purchases.
        go.name = data.id.ToString();
        SysGiftBlackmarket cfg = BaseDataMgr.instance.GetDataById<SysGiftBlackmarket>(data.id);
        // goods holds the item id, then its count.
        uint goodsId = (cfg != null && cfg.goods != null && cfg.goods.Length > 0) ? cfg.goods[0] : 0;
        uint goodsCount = (cfg != null && cfg.goods != null && cfg.goods.Length > 1) ? cfg.goods[1] : 1;

        ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "icon"));
        c.initContainer();
        c.setGoods(goodsId, 0, true);
        c.labelNumber.text = goodsCount == 1 ? string.Empty : goodsCount.ToString();
        c.updateGoodsSprite();
        c.setTipsActive(true);
        NGUITools.FindInChild<UILabel>(go, "lab_name").text = GoodsConst.GetItemName(goodsId, true);

        // A positive num caps the player's own buys; otherwise only the stock limits them.
        int ownRemain = Singleton<NewYearActivityMode>.Instance.GetBlackMarketGoodsRemainBuyTimes(data.id);
        bool capped = cfg != null && cfg.num > 0;
        // Capped goods show the player's own buys left over the cap, for example 2/5. Uncapped
        // goods show only the shared stock left.
        NGUITools.FindInChild<UILabel>(go, "lab_num").text = capped ? string.Format("{0}/{1}", ownRemain, cfg.num) : data.remainTimes.ToString();

        Button btn_buy = NGUITools.FindInChild<Button>(go, "btn_buy");
        // The button needs stock left, and for capped goods also own buys left. With stock 4, cap
        // 5 and own 0, it is disabled.
        btn_buy.isEnabled = data.remainTimes > 0 && (!capped || ownRemain > 0);
        // Assignment replaces any earlier handler, so redraws never stack clicks on a reused row.
        btn_buy.onClick = OnBuyBtnClick;
    }

    private void OnBuyBtnClick(GameObject go)
    {
        uint id;
        // A parent name that is not a number is ignored, and nothing is sent.
        if (uint.TryParse(go.transform.parent.name, out id))
        {
            Singleton<NewYearActivityControl>.Instance.Request_29_115(id);
        }
    }

    private void OnRefreshBtnClick(GameObject go)
    {
        // Nothing is reset here. The redraw after the answer uses the non-resetting path.
        Singleton<NewYearActivityControl>.Instance.Request_29_114(1);
    }
}
