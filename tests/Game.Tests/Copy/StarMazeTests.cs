using System;
using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.StarMaze;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The star maze as the program joins it: the server says the maze is on (74_7), so the main
    // view shows its button (btn_act_158, guide 158), whose press asks to enter
    // (StarMazeControl.ReqStarMazeEnter); the server puts the player on the maze's first map and
    // opens its portals (74_6). Standing on a portal enters it (74_2 with its number): a sealed one
    // is refused with its error, the open one leads to the maze's depths. Answered by the server
    // stand-in from starmaze.script.
    [Collection("AppNet")]
    public class StarMazeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/starmaze.script");
        private MapMode map;

        public StarMazeTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<StarMazeMode>();
            ServerSession.Fresh<StarMazeControl>();
            ServerSession.Fresh<com.game.module.battle.BattleView>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            // (no hero display left by an earlier test: the city's scene makes the role's own)
            AppMap.Instance.me = null;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000 && StarMazeMode.Instance.ShowTips);
            map.ChangeSceneOver();
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            map.Clear();
            ServerSession.Fresh<com.game.module.battle.BattleView>();
            session.Dispose();
        }

        [Fact]
        public void TheMazesButtonEntersItAndItsOpenPortalLeadsToTheDepths()
        {
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            Button maze = Singleton<MainTopRightView>.Instance.FindInChild<Button>("container/content/horizontal/btn_act_158");
            session.StepUntil(() => maze.gameObject.activeSelf);
            UICamera.Click(maze.gameObject);
            session.StepUntil(() => map.CurMapId == 98001 && Singleton<com.game.module.battle.BattleView>.Instance.IsOpened);
            // In the maze the server opens its portals (74_6 u32 info: 1).
            MemoryStream open = new MemoryStream();
            proto_util.writeUByte(open, 74);
            proto_util.writeUByte(open, 6);
            proto_util.writeUInt(open, 1);
            session.Push(open);
            session.StepUntil(() => StarMazeMode.Instance.CanEnter);

            // The sealed portal (tile 9, 8), stood on past its timed open (1.5 s), which asks for
            // no map; off it (tile 5, 5), then the open one (tile 1, 8).
            AppMap.Instance.me.SetTilePos(9, 8);
            session.StepUntil(() => session.LastMessage == "This portal is sealed");
            session.Step(60);
            AppMap.Instance.me.SetTilePos(5, 5);
            session.Step(2);
            AppMap.Instance.me.SetTilePos(1, 8);
            session.StepUntil(() => map.CurMapId == 98002);
        }
    }
}
