using System;
using com.game;
using com.game.module.map;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Boss
{
    // A followed boss's respawn notice as the program joins it: the server's notice (136_3) goes to
    // BossRemindControl, which on a wild map opens the respawn reminder (BossResurgenceRemindView)
    // for a dark boss the player still has attempts for (DarkBossModel, from 157_1); its go button
    // opens the boss hub. Elsewhere (the main city) the notice shows nothing. Answered by the
    // server stand-in from remind.script.
    [Collection("AppNet")]
    public class BossRemindTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/remind.script");
        private DarkBossModel dark;
        private BossResurgenceRemindView view;
        private MapMode map;

        public BossRemindTests()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<DarkBossControl>();
            dark = ServerSession.Fresh<DarkBossModel>();
            ServerSession.Fresh<BossRemindControl>();
            ServerSession.Fresh<BossRemindMode>();
            view = ServerSession.Fresh<BossResurgenceRemindView>();
            map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            session.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
        }

        public void Dispose()
        {
            view.CloseView();
            map.Clear();
            session.Dispose();
        }

        [Fact]
        public void OnAWildMapTheNoticeOpensTheReminderAndItsGoOpensTheBossHub()
        {
            map.changeScene(99401);
            session.StepUntil(() => map.CurMapId == 99401);
            map.ChangeSceneOver();
            session.StepUntil(() => MapParser.Instance.IsWildMap);

            Singleton<DarkBossControl>.Instance.RequestDarkBossInfo();
            session.StepUntil(() => view.IsOpened);
            Assert.Equal(3, dark.RemanTimes);
            Assert.Equal("[402d27]您关注的-Shadow warden已复活", view.FindInChild<UILabel>("root/lab_").text);

            Button go = view.FindInChild<Button>("root/btn_ok");
            UICamera.Click(go.gameObject);
            object hub = Internal.Instance("Com.Game.Module.BOSS.DungeonBossView");
            session.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
            Assert.False(view.IsOpened);
            Internal.Call(hub, "CloseView");
        }

        [Fact]
        public void InTheMainCityTheNoticeShowsNothing()
        {
            Singleton<DarkBossControl>.Instance.RequestDarkBossInfo();
            session.StepUntil(() => dark.RemanTimes == 3);
            session.Step(5);
            Assert.False(view.IsOpened);
        }
    }
}
