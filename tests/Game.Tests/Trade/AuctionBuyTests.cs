using System;
using Assets.Scripts.com.game.module.Auction;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Functions;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Kit;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The auction house's buy tab (SubAuctionView), answered by default.script as on a player's
    // start: all lots (71_1), the goods type's subtypes (71_2) and its potions' lots; a lot bought
    // outright (its row's DetailView, 71_5) and one of the hero's bids (type 100, 71_3) bid on,
    // each with its message and the diamonds shown (MoneyView) falling by its price, the bid's
    // confirm (the second in a row) on the top layer; then a guild lot bought outright (the guild
    // tab, SubGuildAuctionView) takes its price from what the world's trades left.
    [Collection("AppNet")]
    public class AuctionBuyTests : IDisposable
    {
        private const string Module = "Assets.Scripts.com.game.module.Auction.";

        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");

        public AuctionBuyTests()
        {
            ServerSession.Fresh<AuctionMode>();
            ServerSession.Fresh<AuctionControl>();
            ServerSession.Fresh<GuildAuctionModel>();
            ServerSession.Fresh<GuildAuctionControl>();
            ServerSession.Listen<RoleControl>();
            // The hero's money as entering the world brings it: 100 diamonds.
            session.PushMoney(5000, 100, 50);
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.gold = MeVo.instance.diamond = MeVo.instance.magicCrystal = 0;
        }

        [Fact]
        public void BuyTabListsByTypeAndSubtypeBuysOneLotOutrightAndBidsOnAnother()
        {
            object house = Internal.Fresh(Module + "AuctionView");
            object buy = Internal.Fresh(Module + "SubAuctionView");
            object guild = Internal.Fresh(Module + "SubGuildAuctionView");
            MoneyView money = ServerSession.Fresh<MoneyView>();
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btnAuction.gameObject);
            session.StepUntil(() => (bool)Internal.Get(buy, "IsOpened"));
            // The all type is chosen again 0.1 s after the tab opens (SetTypeTogValue).
            session.Step(10);
            Transform tab = ((GameObject)Internal.Get(buy, "gameObject")).transform;
            Func<string, string> label = path => tab.Find(path) == null ? null : tab.Find(path).GetComponent<UILabel>().text;
            session.StepUntil(() => label("MyBiddingView/items/1/name") == "Small potion");
            Assert.Equal("Moon herb", label("MyBiddingView/items/0/name"));
            Assert.Equal("100", money.FindInChild<UILabel>("lingshi/value").text);

            UICamera.Click(tab.Find("itemKindView/1").gameObject);
            session.StepUntil(() => tab.Find("itemToggles").gameObject.activeSelf);
            Assert.Equal("Herbs", label("itemToggles/items/0/name"));
            Assert.Equal("Potions", label("itemToggles/items/1/name"));
            Assert.Equal("在售：1", label("itemToggles/items/1/num"));
            // The type tabs are one group: 全部 went off; Goods pressed again stays on, its subtypes shown.
            Func<string, bool> on = path => tab.Find(path).GetComponent<UIToggle>().value;
            Assert.False(on("itemKindView/0"));
            UICamera.Click(tab.Find("itemKindView/1").gameObject);
            session.Step(10);
            Assert.True(on("itemKindView/1") && tab.Find("itemToggles").gameObject.activeSelf);

            UICamera.Click(tab.Find("itemToggles/items/1").gameObject);
            session.StepUntil(() => label("MyBiddingView/items/0/name") == "Small potion");
            Assert.False(tab.Find("MyBiddingView/items/1").gameObject.activeSelf);
            UICamera.Click(tab.Find("MyBiddingView/items/0").gameObject);
            UICamera.Click(tab.Find("DetailView/btnBuy").gameObject);
            session.PressConfirmOk();
            session.StepUntil(() => money.FindInChild<UILabel>("lingshi/value").text == "70");
            Assert.Contains("成功购买Small potion", session.Shown);

            UICamera.Click(tab.Find("itemKindView/100").gameObject);
            session.StepUntil(() => label("MyBiddingView/items/0/name") == "Large potion");
            UICamera.Click(tab.Find("MyBiddingView/items/0").gameObject);
            // The second confirm in a row, built from the kept prefab, is on the top layer too.
            session.StepUntil(() => ConfirmMgr.Instance.current != null && ConfirmMgr.Instance.current.gameObject != null);
            Assert.Equal("TopUILabyer", ConfirmMgr.Instance.current.gameObject.transform.parent.name);
            session.PressConfirmOk();
            session.StepUntil(() => money.FindInChild<UILabel>("lingshi/value").text == "45");
            Assert.Contains("竞价成功", session.Shown);
            Assert.Equal("25", label("MyBiddingView/items/0/price"));

            // After the world's trades the guild tab's lot 42 bought outright takes its 20.
            UICamera.Click(((GameObject)Internal.Get(house, "gameObject")).transform.Find("menu/2").gameObject);
            session.StepUntil(() => (bool)Internal.Get(guild, "IsOpened"));
            Transform lots = ((GameObject)Internal.Get(guild, "gameObject")).transform.Find("bg_right/auction/Grid");
            session.StepUntil(() => lots.childCount == 3);
            UICamera.Click(lots.GetChild(2).Find("go_bidding/btn_buy").gameObject);
            session.StepUntil(() => money.FindInChild<UILabel>("lingshi/value").text == "25");
            Internal.Call(house, "CloseView");
        }
    }
}
