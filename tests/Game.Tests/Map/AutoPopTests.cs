using System;
using com.game;
using com.game.module.login;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Map
{
    // The panels that pop up by themselves (AutoPopPanelControl): entering the first scene (4_1
    // answered from frame.script) starts their round, the main view queues the new-server view in
    // it as it opens (a level 80 hero, a server open 1 day, 3 logins) and the round opens it.
    [Collection("AppNet")]
    public class AutoPopTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Map/frame.script");
        private int level = MeVo.instance.Level;

        public AutoPopTests()
        {
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Listen<RoleControl>();
            client.PushLevel(80);
            Singleton<LoginMode>.Instance.serverOpenedDay = 1;
            Singleton<LoginMode>.Instance.LogInNum = 3;
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<MainView>();
            ServerSession.Fresh<NewServerView>();
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
            MapParser.Instance.ResetMap();
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            client.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.Level = level;
        }

        [Fact]
        public void EnteringTheFirstScenePopsUpTheNewServerView()
        {
            Singleton<MapMode>.Instance.changeScene(10000u);
            client.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            Assert.False(Singleton<NewServerView>.Instance.IsOpened);

            client.StepUntil(() => Singleton<NewServerView>.Instance.IsOpened);
            Assert.False(Singleton<MapMode>.Instance.IsFirstInToScene);
        }
    }
}
