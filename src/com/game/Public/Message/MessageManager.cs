using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>
    /// The floating message (toast) shown to the player. Every message is written to the log and
    /// kept, the latest last, in messages (at most MaxMessages of them).
    /// </summary>
    public class MessageManager
    {
        public enum ShowType
        {
            NORMAL,
            FAST
        }

        public const int MaxMessages = 50;

        /// <summary>
        /// The messages shown so far, oldest first.
        /// </summary>
        public static List<string> messages = new List<string>();

        public static void Show(string msg)
        {
            Show(msg, ShowType.NORMAL);
        }

        /// <summary>
        /// FAST messages stay on screen for a shorter time.
        /// </summary>
        public static void Show(string msg, ShowType type)
        {
            Debug.Log("[Message] " + msg);
            Keep(msg);
        }

        /// <summary>
        /// An error message (server error codes, failed actions).
        /// </summary>
        public static void ShowError(string msg)
        {
            Debug.Log("[Error] " + msg);
            Keep(msg);
        }

        private static void Keep(string msg)
        {
            messages.Add(msg);
            if (messages.Count > MaxMessages)
            {
                messages.RemoveAt(0);
            }
        }
    }
}
