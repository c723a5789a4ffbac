using System;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class MarryTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private MarryControl control;

        public MarryTests()
        {
            control = new MarryControl();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The marriage info asked for on entering the scene (152-1) is kept in MarryMode: the
        /// days married and the wedding ring with both oaths.
        /// </summary>
        [Fact]
        public void MarriageInfoAskedOnEnteringTheSceneIsKept()
        {
            MarryMode mode = Singleton<MarryMode>.Instance;
            control.Request_152_1();
            server.StepUntil(() => mode.info.days == 3);
            Assert.Equal((ushort) 2, mode.ringInfo.level);
            Assert.Equal("Always", mode.ringInfo.oathB);
            Assert.Equal("Forever", mode.ringInfo.oathA);
        }

        /// <summary>
        /// Proposing to a player already married (152-5) is refused with code 1206.
        /// </summary>
        [Fact]
        public void ProposingToAMarriedPlayerIsRefused()
        {
            control.Request_152_5(2002);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("That player is already married", MessageManager.messages[0]);
        }
    }
}
