using System;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.GratiaGiftShop;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The open-server gift shop (GratiaGiftShopView): the bundles asked at the start (29_141) show
    // the main view's gift shop button, which opens it (guide 506); opening asks for the bundles
    // again, the bundle paid for is chosen first and its button claims it (29_142);
    // GratiaGiftShopControl hands the replies to GratiaGiftShopMode. Answers come from
    // trade.script; the bundles are the SysGiftVo rows of data/config.txt.
    [Collection("AppNet")]
    public class GratiaGiftShopTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private GratiaGiftShopMode mode;
        private GratiaGiftShopView view;

        public GratiaGiftShopTests()
        {
            mode = ServerSession.Fresh<GratiaGiftShopMode>();
            ServerSession.Fresh<GratiaGiftShopControl>();
            view = ServerSession.Fresh<GratiaGiftShopView>();
            // In the main city, where the main view shows its top right, as on entering the world.
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            Singleton<GratiaGiftShopControl>.Instance.Sen_29_141();
            GameObject button = Singleton<MainTopRightView>.Instance.btn_GratiaGiftShop.gameObject;
            session.StepUntil(() => button.activeInHierarchy);
            UICamera.Click(button);
            session.StepUntil(() => view.IsOpened && view.FindInChild<UILabel>("lab_ads").text != "");
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        private Button Buy
        {
            get { return view.FindInChild<Button>("Pay/btn_buy"); }
        }

        [Fact]
        public void PaidBundleIsChosenFirstAndItsButtonClaimsIt()
        {
            Assert.Equal("Starter pack", view.FindInChild<UILabel>("toggles/0/label").text);
            Assert.Equal("Hero pack", view.FindInChild<UILabel>("toggles/1/label").text);
            Assert.Equal("For new heroes", view.FindInChild<UILabel>("lab_ads").text);
            Assert.Equal("领取奖励", Buy.label.text);

            UICamera.Click(Buy.gameObject);
            session.StepUntil(() => mode.CurBuyItemInfo != null);

            Assert.Equal(0u, mode.list[0].remainTimes);
            Assert.Equal(0u, mode.list[0].isPayed);
            Assert.Equal("已售罄", view.FindInChild<UILabel>("toggles/0/tips/desc").text);
        }

        [Fact]
        public void BundleNotPaidForGoesToPaymentWhichAnswersUnpaidAndNothingIsClaimed()
        {
            UICamera.Click(view.FindChild("toggles/1"));
            Assert.Equal("Two large potions", view.FindInChild<UILabel>("lab_ads").text);
            Assert.Equal("原价:30", view.FindInChild<UILabel>("go_oldPrice/lab_old").text);
            Assert.Equal("购买 6元", Buy.label.text);

            UICamera.Click(Buy.gameObject);
            session.Step(30);

            Assert.Equal(new[] { "调试模式不能充值" }, session.Shown);
            Assert.Null(mode.CurBuyItemInfo);
            Assert.Equal(0u, mode.list[1].isPayed);
            Assert.Equal(2u, mode.list[1].remainTimes);
        }
    }
}
