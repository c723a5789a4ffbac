using System;
using UnityEngine;

namespace com.game.module.SystemData
{
    /// <summary>
    /// 服务器时间: the server's clock, kept as the last timestamp the server sent plus the local
    /// time passed since. dayChange is raised when a new server day begins.
    /// </summary>
    public class ServerTime
    {
        public delegate void DayChange();

        public static event DayChange dayChange;

        public static readonly ServerTime Instance = new ServerTime();

        private long serverMs;
        private float syncedAt;
        private int lastDay = -1;

        /// <summary>
        /// Until the server's first timestamp arrives the local clock stands in.
        /// </summary>
        private ServerTime()
        {
            serverMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            syncedAt = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Takes the server's timestamp (seconds since 1970-01-01 UTC).
        /// </summary>
        public void SetServerTime(uint timestamp)
        {
            serverMs = timestamp * 1000L;
            syncedAt = Time.realtimeSinceStartup;
            CheckDay();
        }

        /// <summary>
        /// Server time in seconds since 1970-01-01 UTC.
        /// </summary>
        public int Timestamp
        {
            get
            {
                CheckDay();
                return (int)(Now() / 1000L);
            }
        }

        /// <summary>
        /// Server time in milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetMilliSecond()
        {
            return Instance.Now();
        }

        private long Now()
        {
            return serverMs + (long)((Time.realtimeSinceStartup - syncedAt) * 1000f);
        }

        private void CheckDay()
        {
            int day = (DateTimeOffset.FromUnixTimeMilliseconds(Now()).ToLocalTime().Date - DateTime.MinValue.Date).Days;
            if (lastDay >= 0 && day != lastDay)
            {
                lastDay = day;
                if (dayChange != null) dayChange();
                return;
            }
            lastDay = day;
        }
    }
}
