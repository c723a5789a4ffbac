using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.module.map;
using com.game.module.StarMaze;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Entering the star maze as the program joins it: its activity entry (UI guide 158) asks to
    // enter (StarMazeControl.ReqStarMazeEnter), the accepted answer starts the maze in
    // StarMazeMode and the server puts the player on the maze's first map. Answered by the server
    // stand-in from copy.script.
    [Collection("AppNet")]
    public class StarMazeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private MapMode map;

        public StarMazeTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<StarMazeControl>();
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
        public void EnteringTheMazeStartsItAndPutsThePlayerOnItsFirstMap()
        {
            StarMazeMode mode = ServerSession.Fresh<StarMazeMode>();
            List<int> codes = session.Record(mode);
            UIGuideConst.openByUIGuideID(158);
            session.StepUntil(() => codes.Contains(StarMazeMode.UPDATE_ENTER_MAP) && map.CurMapId == 98001);
        }
    }
}
