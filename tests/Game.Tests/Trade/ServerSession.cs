using System;
using System.Collections.Generic;
using System.Reflection;
using com.game;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Trade
{
    /// <summary>
    /// The client joined to the server stand-in as the start joins them: a Main as AppNet.main and
    /// AppNet.gameNet connected to the stand-in running a script of tests/Game.Tests (a path
    /// from the Login folder, e.g. "../Trade/trade.script").
    /// </summary>
    internal sealed class ServerSession : IDisposable
    {
        private GameServerProcess server;
        private List<string> shown = new List<string>();
        private int thread = System.Threading.Thread.CurrentThread.ManagedThreadId;

        /// <summary>
        /// The messages (MessageManager: toasts and errors) shown on this test's thread since the
        /// session began. They are read off the log, as MessageManager's own list is shared with
        /// the tests running beside.
        /// </summary>
        public List<string> Shown
        {
            get { lock (shown) { return new List<string>(shown); } }
        }

        public ServerSession(string script)
        {
            Application.logMessageReceived += OnLog;
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            server = new GameServerProcess(script);
            NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        /// <summary>
        /// A new T in Singleton&lt;T&gt;: a Control registers its handlers on this session's Main,
        /// a Mode or View starts empty.
        /// </summary>
        public static T Fresh<T>() where T : new()
        {
            Fresh(typeof(T));
            return com.game.module.test.Singleton<T>.Instance;
        }

        /// <summary>
        /// Empties Singleton&lt;type&gt; (for a type the tests cannot name, e.g. an internal view).
        /// </summary>
        public static void Fresh(Type type)
        {
            typeof(com.game.module.test.Singleton<>).MakeGenericType(type).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Steps frames (received frames are dispatched in them) until done().
        /// </summary>
        public void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        /// <summary>
        /// Steps n frames.
        /// </summary>
        public void Step(int n)
        {
            for (int i = 0; i < n; i++)
            {
                PlayerLoop.Step();
            }
        }

        private void OnLog(string message, string stackTrace, LogType type)
        {
            if (System.Threading.Thread.CurrentThread.ManagedThreadId != thread)
            {
                return;
            }
            foreach (string prefix in new[] { "[Message] ", "[Error] " })
            {
                if (message.StartsWith(prefix))
                {
                    lock (shown) { shown.Add(message.Substring(prefix.Length)); }
                }
            }
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            Game.Tests.UI.UITest.CloseAllAndReset();
            AppNet.main = null;
            server.Dispose();
        }
    }
}
