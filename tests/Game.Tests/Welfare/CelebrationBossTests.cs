using System;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The new-server boss rewards (compete.script): the main view's rank-sprint button asks for
    // the sprints (29_133) and their reply opens the rank-sprint view, whose list gets a boss
    // entry while the boss rewards the server sent on connecting (29_127) last; the entry opens
    // the boss panel, where a reward to take is taken from its button (29_128).
    [Collection("AppNet")]
    public class CelebrationBossTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/compete.script");
        private NewServerActivityMode mode;

        public CelebrationBossTests()
        {
            mode = ServerSession.Fresh<NewServerActivityMode>();
            ServerSession.Fresh<NewServerActivityControl>();
            ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            session.StepUntil(() => mode.GetBossActId() == 9);
            ServerSession.Fresh<NewServerCelebration_BossView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void BossRewardIsTakenFromTheRankSprintsBossPanel()
        {
            CompeteActivityView sprints = ServerSession.Fresh<CompeteActivityView>();
            // The main view's rank-sprint button, shown while the boss activity (485) runs.
            Game.Tests.UI.UITest.OpenMainViewInTheCity(session);
            UICamera.Click(Singleton<MainTopRightView>.Instance.FindChild("container/content/horizontal/btn_compete"));
            session.StepUntil(() => sprints.IsOpened);

            UICamera.Click(sprints.FindChild("left/grid_left/boss"));
            NewServerCelebration_BossView boss = Singleton<NewServerCelebration_BossView>.Instance;
            session.StepUntil(() => boss.IsOpened);
            Assert.True(mode.ShowTip(485));
            Transform rewards = boss.FindChild("go_awardInfo/list/grid_awardInfo").transform;
            Assert.Equal("Giant slayer", rewards.Find("48501/lab_title").GetComponent<UILabel>().text);

            Button take = rewards.Find("48501/btn_get").GetComponent<Button>();
            UICamera.Click(take.gameObject);
            session.StepUntil(() => mode.GetBossKV(48501).state == 2);

            Assert.False(mode.ShowTip(485));
            Assert.Empty(session.Shown);
        }
    }
}
