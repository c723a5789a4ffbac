using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Flower;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    // FlowerControl is internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class FlowerTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;

        public FlowerTests()
        {
            control = Internal.New("Assets.Scripts.com.game.module.Flower.FlowerControl");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Sending a rose to Bo (52-3) succeeds: the "sent" message shows, FlowerMode tells its
        /// views, and the server's flower history is asked for again (52-8).
        /// </summary>
        [Fact]
        public void SentRoseShowsTheSentMessageAndRefreshesTheHistory()
        {
            FlowerMode mode = Singleton<FlowerMode>.Instance;
            List<int> codes = server.Record(mode);
            Internal.Call(control, "request3", 2002ul, true, (byte) FlowerType.one, 1u, "for you");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_8));
            Assert.Equal(new[] { mode.UPDATE_CODE_3, mode.UPDATE_CODE_8 }, codes.ToArray());
            Assert.Equal("FlowerControl_100", MessageManager.messages[0]);
        }

        /// <summary>
        /// A send the server refuses (code 1208) shows its error text and changes nothing.
        /// </summary>
        [Fact]
        public void RefusedSendShowsTheErrorText()
        {
            Internal.Call(control, "request3", 3003ul, false, (byte) FlowerType.two, 1u, string.Empty);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("Not enough diamonds to send flowers", MessageManager.messages[0]);
        }
    }
}
