using System;
using com.game.module.Mall;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Trade
{
    // A friend's gift from the mall: the server pushes the notice (15_4), which MallControl shows
    // as a message naming the giver. Answers come from mallnotice.script.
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

            Assert.Equal(string.Format(LanguageManager.GetWord("MallControl_100"), "[00cc2d]", 5001), session.Shown[0]);
        }
    }
}
