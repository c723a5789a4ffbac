using System;
using com.game.module.Mall;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The offline hang-up reward as the program joins it: entering the scene asks for the hang-up
    // info (OffHookControl -> OffHookMode, as AppFacde.InitAfterIntoScene does); with goods
    // waiting after more than a minute hung up, the tip opens once the scene is entered, shows
    // them, and its claim button claims them. The events screen's hang-up row (298) opens the quick
    // buy of the hang-up time item, as the mall lists it, whose buy button buys one. Answered by
    // the server stand-in from copy.script.
    [Collection("AppNet")]
    public class OffHookTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;

        public OffHookTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<OffHookControl>();
            ServerSession.Fresh<OffHookMode>();
            ServerSession.Fresh<OffHookTip>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void WaitingGoodsOpenTheTipAfterEnteringAndItsButtonClaimsThem()
        {
            OffHookMode mode = Singleton<OffHookMode>.Instance;
            OffHookTip tip = Singleton<OffHookTip>.Instance;
            Singleton<OffHookControl>.Instance.RequsetOffHookInfo();
            session.StepUntil(() => mode.info != null);
            // Not before the scene is entered.
            session.Step(40);
            Assert.False(tip.IsOpened);

            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            session.StepUntil(() => tip.IsOpened);
            Assert.Equal("5级12% ==> 6级25.5%", tip.FindInChild<UILabel>("container/lvl").text);
            Assert.True(tip.FindChild("container/scroll/grid/0").activeSelf);

            Button get = tip.FindInChild<Button>("container/btn_get");
            UICamera.Click(get.gameObject);
            session.StepUntil(() => mode.info.goods.Count == 0);
            Assert.False(tip.IsOpened);
        }

        [Fact]
        public void TheEventsScreensRowBuysHangUpTimeInItsQuickBuy()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            MallMode mall = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            OffHookQuickBuyView buy = ServerSession.Fresh<OffHookQuickBuyView>();
            session.PushMoney(0, 100);
            // As on entering the world.
            mall.ApplyLimitInfo(2, true);
            session.StepUntil(() => mall.limit.ContainsKey(2));

            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "298");
            session.StepUntil(() => buy.IsOpened);
            Assert.Equal("20", buy.FindInChild<UILabel>("info/itemPrice").text);
            Button press = buy.FindInChild<Button>("info/btn_buy");
            UICamera.Click(press.gameObject);
            session.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242) == 1);
            Assert.False(buy.IsOpened);
            Assert.Equal(80u, MeVo.instance.diamond);
            Assert.Equal(4u, mall.GetLimitGoods(2, 21).count);
            Singleton<ExperienceView>.Instance.CloseView();
        }

        [Fact]
        public void TheQuickBuyOpenedAgainBuysOneAsItShows()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            GoodsMode goods = ServerSession.Fresh<GoodsMode>();
            MallMode mall = ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
            OffHookQuickBuyView buy = ServerSession.Fresh<OffHookQuickBuyView>();
            session.PushMoney(0, 100);
            mall.ApplyLimitInfo(2, true);
            session.StepUntil(() => mall.limit.ContainsKey(2));

            // Two chosen, then the window closed without buying.
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "298");
            session.StepUntil(() => buy.IsOpened);
            UICamera.Click(buy.FindChild("info/numSelect/btn_increase"));
            Assert.Equal("2", buy.FindInChild<UILabel>("info/numSelect/use_count/Label").text);
            UICamera.Click(buy.FindChild("close"));
            Assert.False(buy.IsOpened);

            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "298");
            session.StepUntil(() => buy.IsOpened);
            Assert.Equal("1", buy.FindInChild<UILabel>("info/numSelect/use_count/Label").text);
            UICamera.Click(buy.FindChild("info/btn_buy"));
            session.StepUntil(() => goods.getGoodsCountInBag(100242) == 1);
            Assert.Equal(80u, MeVo.instance.diamond);
            Singleton<ExperienceView>.Instance.CloseView();
            ServerSession.Fresh<GoodsMode>();
        }
    }
}
