using System;
using com.game;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The battle screens are parts of BattleView (MainView's "BattleView" child): when BattleView
    /// opens, each screen gets its child and opens on its own kind of map. MapControl opens
    /// BattleView on entering a map off the city; the test opens it as that opener does.
    /// </summary>
    [Collection("AppNet")]
    public class BattlePanelTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public BattlePanelTests()
        {
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<PVPStartDownTime>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            MapParser.Instance.IsSoloMap = false;
            MapParser.Instance.MapId = 0;
            session.Dispose();
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<PVPStartDownTime>();
        }

        [Fact]
        public void OnASoloMapTheStartCountdownOpensInsideTheBattleView()
        {
            MapParser.Instance.IsSoloMap = true;
            BattleView battle = Singleton<BattleView>.Instance;
            battle.OpenView();

            PVPStartDownTime countdown = Singleton<PVPStartDownTime>.Instance;
            Assert.True(countdown.IsOpened);
            Assert.Same(battle.gameObject.transform, countdown.gameObject.transform.parent);
            Assert.Equal("PVPStartDownTime", countdown.gameObject.name);
            Assert.Equal("djs_3", countdown.FindInChild<UILabel>("time/labCountDown").text);
        }

        [Fact]
        public void OnTheMainCityNoPvpScreenOpens()
        {
            Singleton<BattleView>.Instance.OpenView();
            Assert.True(Singleton<BattleView>.Instance.IsOpened);
            Assert.False(Singleton<PVPStartDownTime>.Instance.IsOpened);
        }
    }
}
