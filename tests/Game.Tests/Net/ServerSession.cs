using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using Game.Tests.Login;
using Proto;
using UnityEngine;

namespace Game.Tests.Net
{
    /// <summary>
    /// One test's client joined to the server stand-in as the start joins them: the player loop
    /// reset, the config loaded (if asked), a fresh Main as AppNet.main and AppNet.gameNet linked
    /// to the stand-in running a script of tests/Game.Tests (a path from the Login folder,
    /// e.g. "../Trade/trade.script").
    /// </summary>
    internal sealed class ServerSession : IDisposable
    {
        private GameServerProcess server;
        private int firstMessage;
        private List<string> shown = new List<string>();
        private int thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        private List<Action> unhook = new List<Action>();

        public com.game.Main.Main Main { get; private set; }

        public ServerSession(string script, bool config = true)
        {
            Application.logMessageReceived += OnLog;
            HideMainSkills();
            server = new GameServerProcess(script);
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            MessageManager.messages.Clear();
            firstMessage = MessageManager.messages.Count;
            if (config)
            {
                BaseDataMgr.instance.Init();
            }
            Main = NetTestHelpers.NewMain();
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
            return Singleton<T>.Instance;
        }

        /// <summary>
        /// Empties Singleton&lt;type&gt; (for a type the tests cannot name, e.g. an internal view).
        /// </summary>
        public static void Fresh(Type type)
        {
            FieldInfo instance = typeof(Singleton<>).MakeGenericType(type).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            // A Control made in this session answers no more: its handlers leave AppNet.main, or
            // each frame would reach the old one and the new one (a map change loaded twice).
            object old = instance.GetValue(null);
            if (old != null && AppNet.main != null)
            {
                foreach (List<NetMsgCallback> handlers in ((Dictionary<uint, List<NetMsgCallback>>)Internal.Get(AppNet.main, "cmdHandlers")).Values)
                {
                    handlers.RemoveAll(h => h.Target == old);
                }
            }
            instance.SetValue(null, null);
        }

        /// <summary>
        /// Puts the handlers of the Control singleton T on the current AppNet.main exactly once:
        /// T may have been made in an earlier test, its handlers then sit on that test's Main.
        /// </summary>
        public static T Listen<T>() where T : new()
        {
            // AppNet.main stays this session's Main throughout: the frames the socket's thread
            // pushes meanwhile (the server's "on connect" ones) must not land on another Main.
            if (!Made(typeof(T)))
            {
                // A new one registers its handlers on AppNet.main as it is made.
                return Singleton<T>.Instance;
            }
            typeof(T).GetMethod("NetListener", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Singleton<T>.Instance, null);
            return Singleton<T>.Instance;
        }

        /// <summary>
        /// Whether Singleton&lt;type&gt; holds an instance.
        /// </summary>
        private static bool Made(Type type)
        {
            return typeof(Singleton<>).MakeGenericType(type).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) != null;
        }

        /// <summary>
        /// The main view's skill buttons stay subscribed to the modes (skill, role, map, pet...)
        /// when the view closes (the game never closes it): hidden, so no later test's update
        /// reaches the buttons of a main view an earlier test opened.
        /// </summary>
        private static void HideMainSkills()
        {
            if (Made(typeof(MainView)))
            {
                Singleton<MainView>.Instance.skillView.Hide();
            }
        }

        /// <summary>
        /// The update codes mode raises (its dataUpdated) from now until the session ends.
        /// </summary>
        public List<int> Record<T>(BaseMode<T> mode) where T : new()
        {
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            mode.dataUpdated += handler;
            unhook.Add(() => mode.dataUpdated -= handler);
            return codes;
        }

        /// <summary>
        /// The server's push of the hero's money (3_4: gold, diamonds, magic crystals, no other
        /// currency), dispatched as a received frame in the next step: RoleControl, listening on
        /// this session, puts it on MeVo.
        /// </summary>
        public void PushMoney(uint gold, uint diamond, uint magicCrystal = 0)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 3);
            proto_util.writeUByte(ms, 4);
            foreach (uint value in new uint[] { gold, diamond, 0, 0, magicCrystal, 0, 0, 0, 0 })
            {
                proto_util.writeUInt(ms, value);
            }
            Push(ms);
        }

        /// <summary>
        /// The server's push of a level-up to level (3_10), as PushMoney.
        /// </summary>
        public void PushLevel(int level)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 3);
            proto_util.writeUByte(ms, 10);
            proto_util.writeUInt(ms, (uint)level);
            proto_util.writeULong(ms, 0);
            proto_util.writeULong(ms, 1000);
            Push(ms);
        }

        /// <summary>
        /// A frame the server pushes on its own (body: module, command, then the fields),
        /// dispatched as a received frame in the next step.
        /// </summary>
        public void Push(MemoryStream body)
        {
            byte[] bytes = body.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            Main.PushData(frame);
            StepUntil(() => Main.GetDataPackNum() == 0);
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

        /// <summary>
        /// The messages (MessageManager: toasts and errors) shown on this test's thread since the
        /// session began. They are read off the log, as MessageManager's own list is shared with
        /// the tests running beside.
        /// </summary>
        public List<string> Shown
        {
            get { lock (shown) { return new List<string>(shown); } }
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
            UICamera.Click(ok.gameObject);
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
            unhook.ForEach(a => a());
            HideMainSkills();
            // Loads still on their way are answered while this test's scene stands: one the reset
            // strands keeps its view loading, and the view would not open in a later test.
            for (int i = 0; i < 10 && ((List<Action>)Internal.Get(AssetManager.Instance, "pending")).Count > 0; i++)
            {
                PlayerLoop.Step();
            }
            // Views still open are closed first: some send a request on closing.
            Game.Tests.UI.UITest.CloseAllAndReset();
            // The team a test made goes with it: a later test's main view (its team panel) and
            // map finds the player alone.
            Internal.Fresh("com.game.module.Team.TeamMode");
            // A fight's ready countdown still running (the arena's battle view) locks the player's
            // controls: the lock goes with the test too.
            com.game.module.map.MapMode.DisableInput = false;
            com.game.module.map.MapMode.AIPause = false;
            // The map a test stood on (the city whose main view it pressed) goes with it too.
            MapParser.Instance.MapId = 0;
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            AppNet.main = null;
            server.Dispose();
        }
    }
}
