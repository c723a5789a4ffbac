// Stand-in for the Unity engine: Debug, logging to the console (errors and warnings to stderr).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub. Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return true; }
        }

        internal static void Write(LogType type, string message, string stackTrace)
        {
            if (type == LogType.Log) Console.WriteLine(message);
            else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + message);
            Application.RaiseLog(message, stackTrace, type);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Write(LogType.Log, Text(message), ""); }
        public static void Log(object message, Object context) { Write(LogType.Log, Text(message), ""); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), ""); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, Text(message), ""); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), ""); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), ""); }
        public static void LogError(object message, Object context) { Write(LogType.Error, Text(message), ""); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), ""); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
            Console.Error.WriteLine(exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        /// <summary>
        /// Unity strips Debug.Assert calls unless UNITY_ASSERTIONS is defined, while this stub
        /// always checks the condition.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed", "");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, Text(message), "");
        }

        /// <summary>
        /// These do nothing in this stub. In Unity they draw in the Scene view, and Break pauses
        /// the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
    }
}
