using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Copy;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Buying a difficulty's entries (the elite/hard list's buy button, CopyPointMode.AddCopyTimes)
    // and resetting a stage (the copy screen's reset, CopyPointMode.ResetCopyCount) as the program
    // joins them: CopyControl hands the 8_63 answers to CopyPointMode, which keeps the
    // difficulty's counts, or the stage's own info and the resets used; the exp copy's entries
    // (8_69) and settlement (8_73) go to CopyMode. Answered by the server stand-in from
    // copy.script.
    [Collection("AppNet")]
    public class CopyEntriesTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private CopyPointMode mode;

        public CopyEntriesTests()
        {
            ServerSession.Fresh<CopyControl>();
            ServerSession.Fresh<MaterialCopyModel>();
            mode = ServerSession.Fresh<CopyPointMode>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void BuyingEntriesAndResettingAStageUpdateTheirCounts()
        {
            List<int> codes = session.Record(mode);
            mode.AddCopyTimes(1, 1);
            session.StepUntil(() => codes.Contains(mode.UPDATE_SUPER_HARD_COUNT));
            Assert.Equal(7u, mode.NormalRemainTimes);
            Assert.Equal(3u, mode.NormalAddTimes);

            mode.ResetCopyCount(20101);
            session.StepUntil(() => codes.Contains(mode.UPDATE_COPY_INFO));
            Assert.Equal(1, mode.ResetNum);
            Assert.Equal(10u, mode.GetPointInfo(20101).remainTimes);
            // All ten entries of the stage are left again.
            Assert.Equal(0, mode.GetTimes(20101));
        }
    
        [Fact]
        public void ExpCopyEntriesAndItsSettlementAreKept()
        {
            // The exp copy screen asks for its entries on opening; its battle panel settles the
            // run on leaving.
            CopyMode copy = ServerSession.Fresh<CopyMode>();
            List<int> codes = session.Record(copy);
            Singleton<CopyControl>.Instance.Request_8_69();
            Singleton<CopyControl>.Instance.Request_8_73();
            session.StepUntil(() => codes.Contains(CopyMode.UPDATE_EXP_COPY_INFO) && codes.Contains(CopyMode.UPDATE_EXP_COPY_SUCCESS));
            Assert.Equal(2u, copy.expCopyInfo.remainTimes);
            Assert.Equal(3, copy.expSuccessInfo.grade);
            Assert.Equal(50000ul, Assert.Single(copy.expSuccessInfo.list).val);
        }
    }
}
