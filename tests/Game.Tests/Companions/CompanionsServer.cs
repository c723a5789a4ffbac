using System;
using com.game;
using com.game.manager;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Companions
{
    /// <summary>
    /// The start's part for the companion tests: config loaded, AppNet.main made and AppNet.gameNet
    /// connected to the server stand-in running companions.script.
    /// </summary>
    internal sealed class CompanionsServer : IDisposable
    {
        private GameServerProcess server = new GameServerProcess("../Companions/companions.script");

        public CompanionsServer()
        {
            PlayerLoop.Reset();
            BaseDataMgr.instance.Init();
            NetSocket.crypto = 0;
            NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        /// <summary>Steps frames until done() (the reply has been dispatched).</summary>
        public static void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        public void Dispose()
        {
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            AppNet.main = null;
            Game.Tests.UI.UITest.CloseAllAndReset();
            server.Dispose();
        }
    }
}
