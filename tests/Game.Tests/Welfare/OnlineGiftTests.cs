using System;
using System.Collections.Generic;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Welfare
{
    // Online gifts: the gifts reached and taken, asked on entering the world (29_5), and taking
    // one as the activity view's online rows take it (29_6 with the row's number).
    // welfare.script has gift 1 reached; config.txt has two online gifts.
    [Collection("AppNet")]
    public class OnlineGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private List<int> codes;

        public OnlineGiftTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            codes = session.Record(mode);
            // As on entering the world.
            mode.ApplyOnlineGiftInfo();
            session.StepUntil(() => codes.Contains(ActivityMode.ONLINE_GIFT_INFO));
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void ReachedGiftShowsItsTipAndTakingItClearsTheTip()
        {
            Assert.Equal(300u, mode.OnlineGiftTime);
            Assert.True(mode.ShowOnlineGiftTips);

            mode.ApplyGetOnlineGift(1);
            session.StepUntil(() => codes.Contains(ActivityMode.ONLINE_GIFT_AWAR));

            Assert.Equal(new List<byte> { 1 }, mode.OnlineGiftList);
            Assert.False(mode.ShowOnlineGiftTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedGiftShowsTheErrorAndIsNotTaken()
        {
            mode.ApplyGetOnlineGift(2);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This online gift is not reached yet" }, session.Shown);
            Assert.Empty(mode.OnlineGiftList);
            Assert.True(mode.ShowOnlineGiftTips);
        }
    }
}
