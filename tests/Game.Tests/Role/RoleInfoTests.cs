using System;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    // The role's own attributes: the server pushes the role info (3_1) once the role is chosen,
    // RoleControl puts it on MeVo and raises RoleMode's UPDATE_ROLE_ATTR, the main screen's
    // top-left panel shows HP, MP and fight point, and the player's display, no longer at 0 HP,
    // can walk. Answers come from roleinfo.script.
    [Collection("AppNet")]
    public class RoleInfoTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Role/roleinfo.script");

        public RoleInfoTests()
        {
            MeVo.instance.CurHp = 0;
            MeVo.instance.Hp = 0;
            // Not held by a power-transfer session an earlier test may have left running.
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Listen<RoleControl>();
        }

        public void Dispose()
        {
            server.Dispose();
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 0;
            MeVo.instance.loveId = 0;
            MeVo.instance.loveName = null;
        }

        [Fact]
        public void PushedRoleInfoShowsOnTheMainScreenAndLetsTheHeroWalk()
        {
            MainTopLeftView topLeft = ServerSession.Fresh<MainTopLeftView>();
            MapParser.Instance.MapId = 10000;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => topLeft.IsOpened && MeVo.instance.CurHp == 800);
            server.Step(1);

            Assert.Equal("800/1000", topLeft.FindInChild<UILabel>("juese/hp/value").text);
            Assert.Equal("250/300", topLeft.FindInChild<UILabel>("juese/mp/value").text);
            Assert.Equal("战力:1500", topLeft.FindInChild<UILabel>("juese/fight").text);
            Assert.Equal("Bo", MeVo.instance.loveName);
            Assert.False(AppMap.Instance.me.IsDie);
            Assert.True(AppMap.Instance.me.IsCanMove);
        }
    }
}
