using System;
using Game.Tests.Net;
using Proto;
using Xunit;

namespace Game.Tests.Social
{
    // The party module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class PartyTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Using fireworks at the ball (94-4) is taken and the fireworks info that follows (94-3)
        /// reaches PartyMode: one of five uses spent.
        /// </summary>
        [Fact]
        public void UsedFireworksUpdateTheFireworksInfo()
        {
            object control = Internal.New("com.game.module.Party.PartyControl");
            object mode = Internal.Instance("com.game.module.Party.PartyMode");
            Internal.Call(control, "UseFireworks");
            server.StepUntil(() => Internal.Get(mode, "MarryFireworksInfoMsg") != null);
            BallFireworksInfoMsg_94_3 info = (BallFireworksInfoMsg_94_3) Internal.Get(mode, "MarryFireworksInfoMsg");
            Assert.Equal(5, info.totalTimes);
            Assert.Equal(1, info.useTimes);
        }
    }
}
