using System;
using System.Collections.Generic;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Welfare
{
    // The carnival: the state check sent on entering the world (146_1, as kind 4) marks the event
    // open, and CarnivalControl takes a done task's reward (146_2) and a star tier (146_3) into
    // CarnivalModel. welfare.script has day 2 with 10 stars.
    [Collection("AppNet")]
    public class CarnivalTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private CarnivalModel mode;
        private CarnivalControl control;
        private List<int> codes;

        public CarnivalTests()
        {
            mode = ServerSession.Fresh<CarnivalModel>();
            control = ServerSession.Fresh<CarnivalControl>();
            codes = session.Record(mode);
            // As on entering the world.
            control.RequestCarnivalInfo(4);
            session.StepUntil(() => mode.msg146_1 != null);
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void StateAtEntryOpensTheEventAndRewardsAddStarsAndTiers()
        {
            Assert.True(mode.ActIsOpen);
            Assert.Equal(2u, mode.CurDay);
            Assert.Equal(10u, mode.MyStar);

            control.GetTaskReward(14601);
            session.StepUntil(() => codes.Contains(CarnivalModel.UPDATE_CARNIVAL_TASKREWARD));
            Assert.Equal(15u, mode.MyStar);

            control.GetStarReward(10);
            session.StepUntil(() => codes.Contains(CarnivalModel.UPDATE_CARNIVAL_STARREWARD));
            Assert.Equal(new List<uint> { 10 }, mode.msg146_1.starRewarded);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedTaskRewardShowsTheErrorAndKeepsTheStars()
        {
            control.GetTaskReward(14602);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This carnival task is not done yet" }, session.Shown);
            Assert.Empty(codes);
            Assert.Equal(10u, mode.MyStar);
        }
    }
}
