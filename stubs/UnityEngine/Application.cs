// Stand-in for the Unity engine: Application (paths under a folder of the program, overridable by
// the environment variable GAME_DATA_DIR), RuntimePlatform, Screen and SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        // The folder that holds the game's data: GAME_DATA_DIR, else <program folder>/UserData.
        private static string DataRoot
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "UserData") : env;
            }
        }

        private static string Folder(string name)
        {
            string dir = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(dir);
            return dir.Replace('\\', '/');
        }

        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string dataPath { get { return Folder("data"); } }
        public static string streamingAssetsPath { get { return Folder("streaming"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isPlaying { get { return true; } }

        /// <summary>Raised by Quit (the host program ends its loop).</summary>
        public static event Action quitting;

        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
            Action handler = quitting;
            if (handler != null) handler();
        }

        public static void OpenURL(string url)
        {
            // Only logged; Unity opens the address in the system browser.
            Debug.Log("OpenURL: " + url);
        }

        [Obsolete]
        public static void LoadLevel(string name)
        {
            // The name or index is ignored and the scene is only unloaded; Unity's LoadLevel loads
            // the given scene.
            PlayerLoop.UnloadScene();
        }

        [Obsolete]
        public static void LoadLevel(int index)
        {
            PlayerLoop.UnloadScene();
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        private static string s_DeviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    // kept in the data folder so that it stays the same between runs
                    string file = Path.Combine(Application.persistentDataPath, "device_id");
                    if (File.Exists(file)) s_DeviceId = File.ReadAllText(file).Trim();
                    else
                    {
                        // A random id stands in for Unity's, which is taken from the hardware;
                        // deviceModel below is fixed where Unity reports the device.
                        s_DeviceId = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, s_DeviceId);
                    }
                }
                return s_DeviceId;
            }
        }

        public static string deviceModel { get { return "PC"; } }
    }
}
