using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.FiveRefine;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // The inscription trials (the copy hub's five-refine tab) as the program joins them: the tab
    // asks for the trials on opening (FiveRefineMode.RequestRefineInfo), FiveRefineControl hands
    // them to the mode; a refused double reward claim (the reward screen's double button) shows
    // its error. The tab's stage rows are built asynchronously with 3D previews the placeholder
    // lacks, so the tests stop at the mode. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class FiveRefineTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private FiveRefineMode mode;

        public FiveRefineTests()
        {
            ServerSession.Fresh<FiveRefineControl>();
            mode = ServerSession.Fresh<FiveRefineMode>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void TrialsAreKeptByTheirMaps()
        {
            mode.RequestRefineInfo();
            session.StepUntil(() => mode.refineList != null);
            Assert.Equal(3, mode.GetRefineInfo(93001).grade);
            Assert.Equal(2, mode.GetRefineInfo(93002).wave);
            Assert.Null(mode.GetRefineInfo(93003));
        }

        [Fact]
        public void ARefusedDoubleRewardShowsItsError()
        {
            mode.GetReward(FiveRefineMode.REWARD_DOUBLE);
            session.StepUntil(() => session.LastMessage == "Not enough diamonds for the double trial reward");
        }
    }
}
