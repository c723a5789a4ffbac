using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using com.net;
using UnityEngine;

namespace com.game.start
{
    /// <summary>
    /// What the launcher knows of the client's update: the login background, the local version
    /// and the download domain of the sub-packages.
    /// </summary>
    public class ClientUpdate
    {
        public string login_bg = string.Empty;
        public string localVersionStr = com.game.Main.Main.VersionStr;
        public string domain = string.Empty;
    }

    /// <summary>
    /// The scene's MonoBehaviour that starts the game: settings, config and the models' action data,
    /// network, the Controls, then the login view.
    /// </summary>
    public class AppStart : MonoBehaviour
    {
        public static ClientUpdate clientUpdate = new ClientUpdate();

        /// <summary>
        /// The whole client ships in one package: nothing is downloaded later.
        /// </summary>
        public static bool isSubPackage = false;

        public static bool IsWiFi = true;

        public static string PersistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// Debug builds log in with an account name typed by hand instead of the SDK.
        /// </summary>
        public static bool IsDebug()
        {
            return Debug.isDebugBuild;
        }

        /// <summary>
        /// Step and pay statistics: written to the log.
        /// </summary>
        public static void Setlog(string step, int flag, string serverId, string url = null, bool b = false)
        {
            Debug.Log("step: " + step + " " + flag + " server " + serverId);
        }

        public static void StepLog(string url, int stepId)
        {
            Debug.Log("step: " + stepId);
        }

        public static void StepPayLog(string url, string payId, string serverId, string account, string roleName, string roleId, string level, string vip)
        {
            Debug.Log("pay: " + payId + " server " + serverId + " role " + roleId);
        }

        void Start()
        {
            BaseDataMgr.instance.Init();
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            Debug.Log("config loaded");

            AppNet.gameNet = NetFactory.newSocket();
            AppNet.main = gameObject.AddComponent<com.game.Main.Main>();

            AppFacde.instance.Init();
            Debug.Log("controls created: " + com.game.Main.Main.Controls.Count);

            gameObject.AddComponent<com.game.Public.InitManager.InitManager>();
            Singleton<LoginView>.Instance.OpenView();
        }
    }
}
