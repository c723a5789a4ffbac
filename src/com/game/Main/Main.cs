namespace com.game.Main
{
    using com.net;
    using com.net.interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Called with the local path of the photo that was taken or picked.
    /// </summary>
    public delegate void PhotoCallBackDelegate(string url);

    /// <summary>
    /// The object in AppNet.main, on the scene object. It keeps the command -> handlers table and
    /// the queue of received frames: the socket's reader thread fills the queue and Update, on the
    /// main thread, hands each frame to every handler of its command.
    /// </summary>
    public class Main : MonoBehaviour
    {
        /// <summary>
        /// Client version and sub-package version; the start may set them from its settings.
        /// </summary>
        public static string VersionStr = "1.0.0";
        public static string SubPkgVer = "0";

        private static List<object> controls = new List<object>();

        /// <summary>
        /// A role was chosen (or created) on the role screen.
        /// </summary>
        public static bool hasSelectRole;

        private Dictionary<uint, List<NetMsgCallback>> cmdHandlers = new Dictionary<uint, List<NetMsgCallback>>();
        private Queue<INetData> dataQueue = new Queue<INetData>();

        /// <summary>
        /// Set by the login code; nothing here reads it.
        /// </summary>
        public bool isHeartBeatError;

        /// <summary>
        /// Called on the main thread with AppNet.gameNet's new status each time it changes
        /// ("linked", "linkFail", ...): the login code sends its first request on "linked".
        /// </summary>
        public Action<string> netStatusChanged;

        /// <summary>
        /// Called after ReturnToServer has closed the connection: the login code shows the server
        /// choice again.
        /// </summary>
        public Action returnToServer;

        private string lastNetStatus;

        /// <summary>
        /// Every Control created so far (BaseControl's constructor registers itself).
        /// </summary>
        public static List<object> Controls
        {
            get { return controls; }
        }

        public static void RegisterControl(object control)
        {
            controls.Add(control);
        }

        /// <summary>
        /// True while AppNet.gameNet is linked to the server.
        /// </summary>
        public bool connected
        {
            get { return AppNet.gameNet != null && AppNet.gameNet.GetNetStatus() == "linked"; }
        }

        /// <summary>
        /// Adds a handler for cmd (module * 256 + sub); a command can have several, each gets the
        /// frame, in the order they were added.
        /// </summary>
        public void addCMD(uint cmd, NetMsgCallback handler)
        {
            List<NetMsgCallback> handlers;
            if (!cmdHandlers.TryGetValue(cmd, out handlers))
            {
                handlers = new List<NetMsgCallback>();
                cmdHandlers[cmd] = handlers;
            }
            handlers.Add(handler);
        }

        /// <summary>
        /// Queues a received frame; called from the socket's reader thread.
        /// </summary>
        public void PushData(INetData data)
        {
            lock (dataQueue)
            {
                dataQueue.Enqueue(data);
            }
        }

        /// <summary>
        /// Frames received and not yet dispatched.
        /// </summary>
        public int GetDataPackNum()
        {
            lock (dataQueue)
            {
                return dataQueue.Count;
            }
        }

        public void Update()
        {
            if (AppNet.gameNet != null && AppNet.gameNet.GetNetStatus() != lastNetStatus)
            {
                lastNetStatus = AppNet.gameNet.GetNetStatus();
                if (netStatusChanged != null)
                {
                    netStatusChanged(lastNetStatus);
                }
            }
            while (true)
            {
                INetData data;
                lock (dataQueue)
                {
                    if (dataQueue.Count == 0)
                    {
                        break;
                    }
                    data = dataQueue.Dequeue();
                }
                Dispatch(data);
            }
            // The map's displays (players, monsters, ...) move and act once a frame, then the
            // player's standing (transfer points, the goddess light's area) is checked.
            AppMap.Instance.Render(Time.deltaTime);
            com.u3d.bases.display.controler.ClickEventHandler.Update();
        }

        private void Dispatch(INetData data)
        {
            uint cmd = data.GetCMD();
            List<NetMsgCallback> handlers;
            if (!cmdHandlers.TryGetValue(cmd, out handlers))
            {
                Debug.Log("Main: no handler for command " + (cmd >> 8) + "_" + (cmd & 0xff));
                return;
            }
            // A copy, so a handler may add handlers while the frame is handed round.
            foreach (NetMsgCallback handler in handlers.ToArray())
            {
                handler(data);
            }
        }

        /// <summary>
        /// Leaves the login queue: the connection is closed.
        /// </summary>
        public void QueueStop()
        {
            AppNet.gameNet.close();
        }

        /// <summary>
        /// Back to the server choice from role creation: the connection is closed.
        /// </summary>
        public void ReturnToServer()
        {
            AppNet.gameNet.close();
            if (returnToServer != null)
            {
                returnToServer();
            }
        }

        // The members below stand in for the phone and its SDKs (clipboard, installed apps, QQ,
        // camera, voice recognition, the platform's sign-in); there is no such device here, so
        // they do nothing.

        public bool TecentLogined;

        public void CopyToClickboard(string text)
        {
        }

        public List<string> GetInstalledPackages()
        {
            return new List<string>();
        }

        public void GoQQInvite(string url)
        {
        }

        public void OpenCamera(PhotoCallBackDelegate callback, string fileName, string mode)
        {
        }

        public void Recognizer()
        {
        }

        public void StopRecognizer(string path)
        {
        }

        public void DoCommitTecentMidInfo()
        {
        }

        public void ShowSDKLoginView(bool show)
        {
        }
    }
}
