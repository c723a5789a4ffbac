using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Boss
{
    // The dark bosses as the program joins them (AppFacde.InitAfterIntoScene asks for their info
    // and the assists count): DarkBossControl hands the replies to DarkBossModel. The dark boss
    // tab's boss list needs row templates and a 3D preview that the placeholder prefab lacks, so
    // the tests stop at the model. Answered by the server stand-in from boss.script.
    [Collection("AppNet")]
    public class DarkBossTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Boss/boss.script");
        private DarkBossModel mode;

        public DarkBossTests()
        {
            ServerSession.Fresh<DarkBossControl>();
            mode = ServerSession.Fresh<DarkBossModel>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void InfoAtEntryKeepsTheBossesAndTheAttemptsLeft()
        {
            List<int> codes = session.Record(mode);
            Singleton<DarkBossControl>.Instance.CheckRedPointNeed();
            Singleton<DarkBossControl>.Instance.RequestAssistCount();
            session.StepUntil(() => codes.Contains(DarkBossModel.Update_DarkBossInfo) && codes.Contains(DarkBossModel.UPDATE_ASSIST_COUNT));

            Assert.Equal(3, mode.RemanTimes);
            Assert.True(mode.ShowTips);
            Assert.Equal(3050001u, Assert.Single(mode.DarkBossInfo).bossId);
            Assert.Equal(80000u, mode.DarkBossInfo[0].hp);
        }

        [Fact]
        public void ARefusedCallForGuildHelpShowsItsError()
        {
            Singleton<DarkBossControl>.Instance.RequestAssist();
            session.StepUntil(() => session.LastMessage == "Join a guild to ask it for help");
        }
    }
}
