using System;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Role
{
    /// <summary>
    /// The client of the character tests: the config loaded, a Main set as AppNet.main and
    /// AppNet.gameNet linked to the server stand-in answering from role.script.
    /// </summary>
    internal sealed class RoleServer : IDisposable
    {
        private Game.Tests.Login.GameServerProcess server = new Game.Tests.Login.GameServerProcess("../Role/role.script");

        public com.game.Main.Main Main { get; private set; }

        public RoleServer()
        {
            PlayerLoop.Reset();
            BaseDataMgr.instance.Init();
            NetSocket.crypto = 0;
            Main = NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        /// <summary>
        /// Puts the handlers of the Control singleton T on the current AppNet.main exactly once:
        /// T may have been made in an earlier test, its handlers then sit on that test's Main.
        /// </summary>
        public static void Listen<T>() where T : new()
        {
            com.game.Main.Main current = AppNet.main;
            AppNet.main = new GameObject("Earlier").AddComponent<com.game.Main.Main>();
            Singleton<T>.Instance.ToString();
            AppNet.main = current;
            typeof(T).GetMethod("NetListener", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Singleton<T>.Instance, null);
        }

        /// <summary>
        /// Steps frames (each dispatches what has arrived) until done().
        /// </summary>
        public void StepUntil(Func<bool> done)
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
