using System;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The chapter targets as the program joins them: the server pushes the targets (150_1) to
    // ChapterControl, ChapterMode counts the claimed and claimable ones; claiming a target (150_2,
    // the chapter screen's target button) marks it claimed, and a refused activation (150_6, its
    // activate button) shows the error. The chapter screen itself needs the VIP gift rows and 3D
    // previews, so the tests go through the control. Answered by the server stand-in from
    // chapter.script.
    [Collection("AppNet")]
    public class ChapterTests : IDisposable
    {
        private ServerSession session;
        private ChapterMode mode;

        public ChapterTests()
        {
            mode = ServerSession.Fresh<ChapterMode>();
            session = new ServerSession("../Copy/chapter.script");
            ServerSession.Fresh<ChapterControl>();
            session.StepUntil(() => mode.info.list.Count == 2);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ClaimingTheLastTargetLetsTheChapterBeActivated()
        {
            Assert.Equal(1, mode.overNum);
            Assert.Equal(1, mode.canGetNum);
            Assert.False(mode.canGet);

            Singleton<ChapterControl>.Instance.Request_150_2(2);
            session.StepUntil(() => mode.canGet);
            Assert.Equal(2, mode.overNum);
            Assert.Equal(0, mode.canGetNum);
        }

        [Fact]
        public void ARefusedActivationShowsItsError()
        {
            Singleton<ChapterControl>.Instance.Request_150_6(1);
            session.StepUntil(() => session.LastMessage == "This chapter is already activated");
        }
    }
}
