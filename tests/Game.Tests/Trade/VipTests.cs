using System;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Trade
{
    // The VIP level: the main screen's top-left panel (MainTopLeftView) asks for the VIP info
    // (32_1) when it is built, VIPControl hands the reply to VIPModel and the panel shows the
    // level. Answers come from trade.script.
    [Collection("AppNet")]
    public class VipTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/trade.script");
        private VIPModel model;

        public VipTests()
        {
            model = ServerSession.Fresh<VIPModel>();
            ServerSession.Fresh<VIPControl>();
            MeVo.instance.vip = 0;
        }

        public void Dispose()
        {
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
            MeVo.instance.vip = 0;
        }

        [Fact]
        public void MainScreenAsksForTheVipInfoAndShowsTheLevel()
        {
            ServerSession.Fresh<MainTopLeftView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => model.vipLevel == 3);

            Assert.Equal(500u, model.exp);
            Assert.Equal(3u, MeVo.instance.vip);
            Assert.Equal(new byte[] { 1 }, model.rewardState);
            Assert.Equal("3", Singleton<MainTopLeftView>.Instance.FindInChild<UILabel>("juese/vip/value").text);
        }

        [Fact]
        public void RefusedGiftClaimShowsItsErrorAndLeavesTheGiftUnclaimed()
        {
            Singleton<VIPControl>.Instance.getReward(2);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This VIP gift cannot be claimed yet" }, session.Shown);
            Assert.DoesNotContain((byte)2, model.rewardState);
        }
    }
}
