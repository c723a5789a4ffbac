using System;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using Game.Tests.Login;
using Game.Tests.Net;
using UnityEngine;

namespace Game.Tests.Copy
{
    /// <summary>
    /// The client joined to the server stand-in as the start joins them: a Main as AppNet.main,
    /// the config loaded, AppNet.gameNet connected to the stand-in running a script of this folder or Boss/.
    /// </summary>
    internal sealed class PveSession : IDisposable
    {
        private GameServerProcess server;

        public PveSession(string script)
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            BaseDataMgr.instance.Init();
            server = new GameServerProcess(script);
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
        /// Presses OK on the confirm dialog (ConfirmMgr) once it has opened.
        /// </summary>
        public void PressConfirmOk()
        {
            Button ok = null;
            StepUntil(() =>
            {
                ok = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == "btn_ok" && b.transform.parent.name == "tanchuang1" && b.gameObject.activeInHierarchy);
                return ok != null;
            });
            ok.onClick(ok.gameObject);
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
