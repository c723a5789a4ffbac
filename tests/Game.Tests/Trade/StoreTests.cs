using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.Store;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The currency store (StoreShopView), opened by the main view's store button (btn_store,
    // MainTopRightView.StoreOnClick): opening asks for the general store's goods (15_13) and lists
    // them with the first selected in the buy panel (StoreShopAlertView), whose buy button buys
    // it (15_14), and its close button closes it; the refresh button asks for new goods (15_15)
    // once confirmed. StoreControl hands the replies to StoreMode. Answers come from trade.script.
    [Collection("AppNet")]
    public class StoreTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private StoreMode mode;
        private StoreShopView view;

        public StoreTests()
        {
            ServerSession.Listen<RoleControl>();
            mode = ServerSession.Fresh<StoreMode>();
            ServerSession.Fresh<StoreControl>();
            view = ServerSession.Fresh<StoreShopView>();
            ServerSession.Fresh<StoreShopAlertView>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            session.PushMoney(5000, 100);
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.FindChild("container/content/horizontal/btn_store"));
            session.StepUntil(() => view.IsOpened && Goods != null);
        }

        public void Dispose()
        {
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            view.CloseView();
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        private List<PCustomDataType.PShopItem> Goods
        {
            get { return mode.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_GERNAL); }
        }

        private Transform Row(int i)
        {
            return ((List<Transform>)Internal.Get(view, "commonGoodsList"))[i];
        }

        private void Buy(int row)
        {
            UICamera.Click(Row(row).gameObject);
            UICamera.Click(view.FindChild("alertView/btn_buy"));
        }

        [Fact]
        public void OpeningListsTheGoodsAndTheBuyButtonBuysTheFirst()
        {
            Assert.Equal(3, Goods.Count);
            Assert.Equal("100", Row(0).Find("price").GetComponent<UILabel>().text);
            Assert.True(Row(2).gameObject.activeSelf);
            Assert.False(Row(3).gameObject.activeSelf);

            Buy(0);
            session.StepUntil(() => Goods[0].count == 0);

            Assert.Equal(4900u, MeVo.instance.gold);
            Assert.True(Row(0).Find("sellout").gameObject.activeSelf);
            Assert.Contains(session.Shown, m => m.EndsWith("Small potion[00cc2d]X5"));
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void GoldShortOpensTheWaysToGetGoldDiamondsShortAreRefusedAndARefreshBringsNewGoods()
        {
            // 9000 gold of 5000: nothing is sent, the ways to get gold open (the gold rush).
            Buy(1);
            session.Step(20);
            GoodsGuideToGetView guide = Singleton<GoodsGuideToGetView>.Instance;
            Assert.True(guide.IsOpened);
            Assert.Equal(549u, guide.GetGoodsData(GoodsConst.GOLD_GOODS_ID)[0].id);
            Assert.Empty(session.Shown);

            // 200 diamonds of 100: the server refuses.
            Buy(2);
            session.StepUntil(() => session.Shown.Count > 0);
            Assert.Equal(new[] { "Not enough diamonds" }, session.Shown);
            Assert.Equal(1, Goods[2].count);

            UICamera.Click(view.FindChild("mainView/btn_refresh"));
            session.PressConfirmOk();
            session.StepUntil(() => Goods.Count == 1);
            Assert.Equal(2, mode.GetRefreshInfo().num);
            Assert.Equal("60", Row(0).Find("price").GetComponent<UILabel>().text);
            Assert.False(Row(1).gameObject.activeSelf);
        }

        [Fact]
        public void TheWangxiantaiShopOpenedAfterTheGeneralStoreShowsItsOwnBalance()
        {
            Assert.Equal("5000", view.FindInChild<UILabel>("mainView/moneyValue").text);
            UICamera.Click(view.FindChild("btn_close"));

            // As the exchange page's wangxiantai tab opens it: its spirit (none held) is shown,
            // and its 100-spirit potions are priced red.
            view.OpenView(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
            session.StepUntil(() => view.IsOpened && mode.GetStoreItems(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI) != null);
            Assert.Equal("0", view.FindInChild<UILabel>("mainView/moneyValue").text);
            Assert.Equal(ColorConst.RED_COLOR, Row(0).Find("price").GetComponent<UILabel>().color);
        }
    }
}
