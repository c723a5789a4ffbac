using System;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.HangUp;
using Com.Game.Module.LevelingPlace;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The levelling place as the program joins it: the hang-up info the server pushes with the
    // hero's state (8_80, HangUpControl) is the levelling place's (LevelingPlaceMode.Levelmsg: its
    // time left); the events screen's daily row 319 joins it, which off a wild map first asks to
    // leave the map, then takes the player to the levelling map 60020. Answered by the server
    // stand-in from levelling.script.
    [Collection("AppNet")]
    public class LevelingPlaceTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/levelling.script");
        private MapMode map;

        public LevelingPlaceTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<HangUpControl>();
            ServerSession.Fresh<LevelingPlaceMode>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
        }

        public void Dispose()
        {
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void TheEventsRowTakesThePlayerWithLevellingTimeLeftToTheLevellingMap()
        {
            session.StepUntil(() => Singleton<LevelingPlaceMode>.Instance.Levelmsg != null);
            Assert.Equal(7200u, Singleton<LevelingPlaceMode>.Instance.Levelmsg.time);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "319");
            session.PressConfirmOk();
            session.StepUntil(() => map.CurMapId == 60020);
        }
    }
}
