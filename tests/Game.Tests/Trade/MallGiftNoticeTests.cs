using System;
using com.game.module.Mall;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Trade
{
    // A friend's gift from the mall: the server pushes the notice (15_4), which MallControl shows
    // as a message naming the giver (the word MallControl_100 of language.txt). Answers come from
    // mallnotice.script.
    [Collection("AppNet")]
    public class MallGiftNoticeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Trade/mallnotice.script");

        public MallGiftNoticeTests()
        {
            ServerSession.Fresh<MallMode>();
            ServerSession.Fresh<MallControl>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PushedGiftNoticeIsShownWithTheGiver()
        {
            session.StepUntil(() => session.Shown.Count == 1);

            Assert.Equal("[00cc2d]5001[-]赠送了你一份礼物", session.Shown[0]);
        }
    }
}
