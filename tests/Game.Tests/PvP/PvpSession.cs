using System;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.Public.Message;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.PvP
{
    /// <summary>
    /// The client joined to the server stand-in as the start joins them: a Main as AppNet.main,
    /// AppNet.gameNet connected to the stand-in running a script of this folder.
    /// </summary>
    internal sealed class PvpSession : IDisposable
    {
        private GameServerProcess server;
        private int firstMessage;

        public PvpSession(string script = "pvp.script")
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            firstMessage = MessageManager.messages.Count;
            BaseDataMgr.instance.Init();
            server = new GameServerProcess("../PvP/" + script);
            NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        /// <summary>
        /// A new T in Singleton&lt;T&gt;: a Control registers its handlers on the Main of this session.
        /// </summary>
        public static T Fresh<T>() where T : new()
        {
            typeof(com.game.module.test.Singleton<T>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return com.game.module.test.Singleton<T>.Instance;
        }

        /// <summary>
        /// Steps frames (the received frames are dispatched in them) until done().
        /// </summary>
        public void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        /// <summary>
        /// The last message shown since the session began (null: none).
        /// </summary>
        public string LastMessage
        {
            get { return MessageCount == 0 ? null : MessageManager.messages[MessageManager.messages.Count - 1]; }
        }

        public int MessageCount
        {
            get { return MessageManager.messages.Count - firstMessage; }
        }

        public void Dispose()
        {
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            Game.Tests.UI.UITest.CloseAllAndReset();
            AppNet.main = null;
            server.Dispose();
        }
    }
}
