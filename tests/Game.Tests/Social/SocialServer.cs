using System;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Social
{
    /// <summary>
    /// The social tests' connection: the server stand-in answering from social.script, a fresh
    /// AppNet.main and AppNet.gameNet linked to it, and no messages shown yet.
    /// </summary>
    internal sealed class SocialServer : IDisposable
    {
        private GameServerProcess server = new GameServerProcess("../Social/social.script");

        public SocialServer()
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            MessageManager.messages.Clear();
            NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        /// <summary>
        /// Steps frames (so the replies are dispatched) until done().
        /// </summary>
        public void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        public void Dispose()
        {
            // Views still open are closed first: some send a request on closing.
            Game.Tests.UI.UITest.CloseAllAndReset();
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            AppNet.main = null;
            server.Dispose();
        }
    }
}
