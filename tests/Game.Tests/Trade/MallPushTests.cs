using System;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Trade
{
    // The mall's pushed offer: the server pushes an offer (15_5), which MallControl keeps in
    // MallMode; the main view's top right then lists the offer's button with its time left, and
    // pressing it opens the mall on the offer's page. Answers come from mallpush.script.
    [Collection("AppNet")]
    public class MallPushTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/mallpush.script");
        private MallMode mode;

        public MallPushTests()
        {
            mode = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            ServerSession.Fresh<MallShopView>();
            Internal.Fresh("com.game.module.Mall.MallView");
            ServerSession.Fresh<MallPuyView>();
            // The start asks for the mall's pages (AppFacde.InitAfterIntoScene).
            mode.ApplyLimitInfo(1, true);
            // In the main city, where the main view shows its top right.
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened && mode.PushGoodsID == 7 && mode.limit.ContainsKey(1));
            session.Step(2);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void PushedOfferIsListedWithItsTimeAndOpensTheMallOnItsPage()
        {
            Button push = Singleton<MainTopRightView>.Instance.btnPushGoods;
            Assert.True(push.gameObject.activeSelf);
            // About ten minutes left: the countdown started a few frames ago.
            Assert.Matches("^00:(10:00|09:5[0-9])$", push.FindInChild<UILabel>("value").text);

            UICamera.Click(push.gameObject);
            object list = Internal.Instance("com.game.module.Mall.MallView");
            session.StepUntil(() => MallShopView.Instance.IsOpened && (bool)Internal.Get(list, "IsOpened"));

            Assert.False(MallShopView.Instance.isPushGoods);
        }
    }
}
