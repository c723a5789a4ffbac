using System;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Items
{
    /// <summary>
    /// One connection to the server stand-in (running a script of this folder) and a fresh
    /// AppNet.main, on which the given Controls' handlers are registered as their constructors
    /// do at the program's start (a Control is a process-wide singleton, so a test class puts its
    /// handlers on the new Main itself).
    /// </summary>
    internal sealed class ItemsTest : IDisposable
    {
        private GameServerProcess server;

        public com.game.Main.Main Main { get; private set; }

        public ItemsTest(string script, params Type[] controls)
        {
            server = new GameServerProcess("../Items/" + script);
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            MessageManager.messages.Clear();
            BaseDataMgr.instance.Init();
            // Made once on a throwaway Main (the constructor registers there), then joined to the
            // test's Main.
            NetTestHelpers.NewMain();
            foreach (Type control in controls)
            {
                Instance(control);
            }
            Main = NetTestHelpers.NewMain();
            foreach (Type control in controls)
            {
                control.GetMethod("NetListener", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Instance(control), null);
            }
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", server.Port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        private static object Instance(Type control)
        {
            return typeof(Singleton<>).MakeGenericType(control).GetProperty("Instance").GetValue(null);
        }

        /// <summary>
        /// Steps frames (replies are dispatched in Main's Update) until done() or 5 seconds.
        /// </summary>
        public void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        public string LastMessage
        {
            get { return MessageManager.messages.Count == 0 ? null : MessageManager.messages[MessageManager.messages.Count - 1]; }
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
