using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.BabelTower;
using com.game;
using com.game.module.BabelTower;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The Babel tower as the program joins it: entering the scene asks for the tower's info
    // (BabelTowerControl.Request_128_1 from AppFacde.InitAfterIntoScene) and BabelTowerMode keeps
    // it for the tower's screens and the map timer. The events screen's daily row 402 opens the
    // tower's screen (BabelTowerView), whose entry enters the first floor; there the floor's screen
    // (BabelTowerBattleView) opens, and a door (a transfer point of the floor) is chosen by pushing
    // up on it (ClickEventHandler -> MapControl -> 128_2). Answered by the server stand-in from
    // copy.script.
    [Collection("AppNet")]
    public class BabelTowerTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private BabelTowerMode mode;
        private int endTimestamp = MapMode.EndTimestamp;

        public BabelTowerTests()
        {
            ServerSession.Fresh<BabelTowerControl>();
            mode = ServerSession.Fresh<BabelTowerMode>();
        }

        public void Dispose()
        {
            MapMode.EndTimestamp = endTimestamp;
            session.Dispose();
        }

        [Fact]
        public void InfoAtEntryKeepsTheLayersRanksAndEndTime()
        {
            List<int> codes = session.Record(mode);
            Singleton<BabelTowerControl>.Instance.Request_128_1();
            session.StepUntil(() => codes.Contains(BabelTowerMode.UPDATE_1));

            Assert.Equal(0u, mode.info.killBoss);
            Assert.Equal(new List<ushort> { 1 }, mode.info.rewardedLayers);
            Assert.Equal(2, mode.info.ranks.Count);
            Assert.Equal("Bo", mode.info.ranks[1].val);
            Assert.Equal(1765590000, MapMode.EndTimestamp);
        }

        [Fact]
        public void ARefusedTransferShowsItsError()
        {
            Singleton<BabelTowerControl>.Instance.Request_128_2(1);
            session.StepUntil(() => session.LastMessage == "The Babel tower is not open now");
        }

        [Fact]
        public void TheTowersEntryEntersFloorOneWhoseMiddleDoorLeadsUp()
        {
            BabelTowerView view = ServerSession.Fresh<BabelTowerView>();
            ServerSession.Fresh<com.game.module.battle.BattleView>();
            BabelTowerBattleView floor = ServerSession.Fresh<BabelTowerBattleView>();
            MapMode map = Singleton<MapMode>.Instance;
            // The role the start chose (job 1, sex 1, alive), whose display the floors' scenes make
            // and walk (no hero display left by an earlier test: the city's scene makes the role's own).
            Game.Tests.Map.DisplayFrameTests.NewHero();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            try
            {
                Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "402");
                session.StepUntil(() => view.IsOpened && mode.info.ranks.Count == 2);
                Assert.Equal("Babel tower floor 1", view.FindInChild<UILabel>("container/floors/Grid/0/name").text);
                Assert.False(view.FindChild("container/floors/Grid/0/hav").activeSelf);
                Assert.Equal("Bo", view.FindInChild<UILabel>("container/rank/Grid/0/name").text);

                Button enter = view.FindInChild<Button>("container/btn_enter");
                UICamera.Click(enter.gameObject);
                session.StepUntil(() => map.CurMapId == 12801 && floor.IsOpened);
                Assert.Equal("Babel tower floor 1", floor.FindInChild<UILabel>("container/panel/task/name").text);

                // The hero pushes the joystick up on the left door (tile 1, 6), which is refused,
                // then walks on to the middle door (tile 10, 6) and pushes up there.
                AppMap.Instance.me.SetTilePos(1, 6);
                AppMap.Instance.me.UpdateJoystick(new Vector2(0, 1));
                session.StepUntil(() => session.LastMessage == "The Babel tower is not open now");
                AppMap.Instance.me.UpdateJoystick(Vector2.zero);
                session.Step(5);
                bool arrived = false;
                AppMap.Instance.me.MoveToTile(10, 6, delegate { arrived = true; });
                session.StepUntil(() => arrived);
                AppMap.Instance.me.UpdateJoystick(new Vector2(0, 1));
                session.StepUntil(() => map.CurMapId == 12802);
                AppMap.Instance.me.UpdateJoystick(Vector2.zero);
                Assert.Equal(1u, mode.msg128_3.result);
                Assert.Equal(new List<byte> { 2 }, mode.rightDoor);
                session.StepUntil(() => floor.IsOpened);
                Assert.Equal("Babel tower floor 2", floor.FindInChild<UILabel>("container/panel/task/name").text);
            }
            finally
            {
                floor.CloseView();
                AppMap.Instance.me = null;
                MeVo.instance.CurHp = 0;
                map.Clear();
                ServerSession.Fresh<com.game.module.battle.BattleView>();
            }
        }
    }
}
