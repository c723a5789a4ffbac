using System;
using System.IO;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Revive;
using com.game.vo;
using Com.Game.Module.HangUp;
using Com.Game.Module.LevelingPlace;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using Xunit;

namespace Game.Tests.Role
{
    // Revive after death as the program joins it: on the levelling grounds (60020, reached by the
    // events screen's row 319 as LevelingPlaceTests go) the grave brute's maul fells the hero, whose
    // death opens the revive view (MeDisplay.DeathCallBack); its in-place and revive-point buttons
    // ask for the revive (RoleMode.ReLife, 3_11), whose answer (RoleControl) gives the hero his HP
    // back, stands him up and, at the revive point, puts him on the answer's tile. Answered by the
    // server stand-in from default.script.
    [Collection("AppNet")]
    public class ReviveTests : IDisposable
    {
        private ServerSession session = new ServerSession("../../../stubs/GameServer/default.script");
        private MapMode map;

        public ReviveTests()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            ServerSession.Fresh<HangUpControl>();
            ServerSession.Fresh<LevelingPlaceMode>();
            ServerSession.Fresh<RoleControl>();
            ServerSession.Fresh<ReviveView>();
            // The monsters fight as on a player's start (a PvP countdown another test left running
            // holds them still, PVPStartDownTime).
            MonsterMgr.CanSetAi = true;
            map = Singleton<MapMode>.Instance;
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            // The hero's state: 2 h of levelling time left (8_80: u32 effValue u32 liveness u32 time
            // u32 effTime u32 lastMap), as the server sends it on entering the world.
            MemoryStream hangUp = new MemoryStream();
            proto_util.writeUByte(hangUp, 8);
            proto_util.writeUByte(hangUp, 80);
            foreach (uint value in new uint[] { 120, 40, 7200, 0, 26101 })
            {
                proto_util.writeUInt(hangUp, value);
            }
            session.Push(hangUp);
        }

        public void Dispose()
        {
            Singleton<ReviveView>.Instance.CloseView();
            map.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
        }

        private void FallAndPress(string button)
        {
            ReviveView view = Singleton<ReviveView>.Instance;
            session.StepUntil(() => view.IsOpened);
            Assert.True(AppMap.Instance.me.IsDie);
            UICamera.Click(view.FindChild(button));
            session.StepUntil(() => MeVo.instance.CurHp == 1000);
            Assert.False(AppMap.Instance.me.IsDie);
            Assert.Equal(0, AppMap.Instance.me.ActState);
            Assert.False(view.IsOpened);
        }

        [Fact]
        public void TheHeroFelledByTheBruteIsRevivedInPlaceThenAtTheRevivePoint()
        {
            session.StepUntil(() => Singleton<LevelingPlaceMode>.Instance.Levelmsg != null);
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "319");
            session.PressConfirmOk();
            session.StepUntil(() => map.CurMapId == 60020 && AppMap.Instance.me != null);

            FallAndPress("btn_queding");
            ushort x, y;
            AppMap.Instance.me.GetTilePos(out x, out y);
            Assert.Equal((5, 5), (x, y));

            // The brute fells him again where he stands; the revive point is out of its reach.
            FallAndPress("btn_safe");
            AppMap.Instance.me.GetTilePos(out x, out y);
            Assert.Equal((1, 5), (x, y));
        }
    }
}
