using System;
using com.game.module.SystemData;

namespace com.game.utils
{
    /// <summary>
    /// Time formatting. Timestamps are seconds since 1970-01-01 UTC shown in local time;
    /// durations are seconds (a negative one counts as 0). The plain forms use digits and colons
    /// ("01:02:05"), the forms ending in 2 use units ("1小时2分5秒").
    /// </summary>
    public class TimeUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetTime(long timestamp)
        {
            return Epoch.AddSeconds(timestamp).ToLocalTime();
        }

        public static uint ConvertDateTimeInt(DateTime time)
        {
            return (uint)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime GetServerDateTime()
        {
            return GetTime(ServerTime.Instance.Timestamp);
        }

        /// <summary>
        /// Today's weekday by server time: 1 Monday ... 7 Sunday.
        /// </summary>
        public static int GetCurWeekDay()
        {
            DayOfWeek day = GetServerDateTime().DayOfWeek;
            return day == DayOfWeek.Sunday ? 7 : (int)day;
        }

        /// <summary>
        /// Whole days from timestamp until now (server time).
        /// </summary>
        public static int GetDays(long timestamp)
        {
            long secs = ServerTime.Instance.Timestamp - timestamp;
            return secs <= 0 ? 0 : (int)(secs / 86400);
        }

        /// <summary>
        /// How long ago timestamp was: 刚刚, N分钟前, N小时前 or N天前.
        /// </summary>
        public static string GetElapesdTimeDesc(long timestamp)
        {
            long secs = ServerTime.Instance.Timestamp - timestamp;
            if (secs < 60) return "刚刚";
            if (secs < 3600) return secs / 60 + "分钟前";
            if (secs < 86400) return secs / 3600 + "小时前";
            return secs / 86400 + "天前";
        }

        // ---- durations ----

        /// <summary>
        /// 3725 gives "01:02:05".
        /// </summary>
        public static string GetTimeHhmmss(long secs)
        {
            secs = Clamp(secs);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", secs / 3600, secs % 3600 / 60, secs % 60);
        }

        /// <summary>
        /// 3725 gives "1小时2分5秒"; the hours are left out when 0.
        /// </summary>
        public static string GetTimeHhmmss2(long secs)
        {
            secs = Clamp(secs);
            long h = secs / 3600;
            return (h > 0 ? h + "小时" : string.Empty) + secs % 3600 / 60 + "分" + secs % 60 + "秒";
        }

        /// <summary>
        /// 125 gives "02:05" (minutes may pass 59).
        /// </summary>
        public static string GetTimeMmss(long secs)
        {
            secs = Clamp(secs);
            return string.Format("{0:D2}:{1:D2}", secs / 60, secs % 60);
        }

        /// <summary>
        /// A duration: 3725 gives "01:02".
        /// </summary>
        public static string GetTimeHhmm(int secs)
        {
            long s = Clamp(secs);
            return string.Format("{0:D2}:{1:D2}", s / 3600, s % 3600 / 60);
        }

        /// <summary>
        /// A timestamp's clock time, "HH:mm".
        /// </summary>
        public static string GetTimeHhmm(uint timestamp)
        {
            return GetTime(timestamp).ToString("HH:mm");
        }

        /// <summary>
        /// 3725 gives "1小时2分".
        /// </summary>
        public static string GetTimeHhmm2(long secs)
        {
            secs = Clamp(secs);
            return secs / 3600 + "小时" + secs % 3600 / 60 + "分";
        }

        /// <summary>
        /// 93784 gives "1天02:03:04"; without whole days "02:03:04".
        /// </summary>
        public static string GetTimeDdHhmmss(long secs)
        {
            secs = Clamp(secs);
            long d = secs / 86400;
            return (d > 0 ? d + "天" : string.Empty) + GetTimeHhmmss(secs % 86400);
        }

        /// <summary>
        /// 93784 gives "1天2小时3分4秒"; leading zero units are left out.
        /// </summary>
        public static string GetTimeDdHhmmss2(long secs)
        {
            secs = Clamp(secs);
            long d = secs / 86400;
            long h = secs % 86400 / 3600;
            string s = string.Empty;
            if (d > 0) s += d + "天";
            if (d > 0 || h > 0) s += h + "小时";
            return s + secs % 3600 / 60 + "分" + secs % 60 + "秒";
        }

        /// <summary>
        /// 93784 gives "1天2小时3分".
        /// </summary>
        public static string GetTimeDdHhmm(long secs)
        {
            secs = Clamp(secs);
            return secs / 86400 + "天" + secs % 86400 / 3600 + "小时" + secs % 3600 / 60 + "分";
        }

        /// <summary>
        /// 93784 gives "1天2小时3分"; without whole days "2小时3分".
        /// </summary>
        public static string GetTimeDdHhmm3(long secs)
        {
            secs = Clamp(secs);
            long d = secs / 86400;
            return (d > 0 ? d + "天" : string.Empty) + secs % 86400 / 3600 + "小时" + secs % 3600 / 60 + "分";
        }

        /// <summary>
        /// 93784 gives "1天2小时".
        /// </summary>
        public static string GetTimeDdHh(long secs)
        {
            secs = Clamp(secs);
            return secs / 86400 + "天" + secs % 86400 / 3600 + "小时";
        }

        /// <summary>
        /// Whole days, rounded up: 93784 gives "2天".
        /// </summary>
        public static string GetTimeDd(long secs)
        {
            secs = Clamp(secs);
            return (secs + 86399) / 86400 + "天";
        }

        /// <summary>
        /// The two largest units: "1天2小时", "2小时3分" or "3分4秒".
        /// </summary>
        public static string GetTimeStr(long secs)
        {
            secs = Clamp(secs);
            if (secs >= 86400) return secs / 86400 + "天" + secs % 86400 / 3600 + "小时";
            if (secs >= 3600) return secs / 3600 + "小时" + secs % 3600 / 60 + "分";
            return secs / 60 + "分" + secs % 60 + "秒";
        }

        /// <summary>
        /// The largest unit only: "1天", "2小时", "3分" or "4秒".
        /// </summary>
        public static string GetTimeStr2(long secs)
        {
            secs = Clamp(secs);
            if (secs >= 86400) return secs / 86400 + "天";
            if (secs >= 3600) return secs / 3600 + "小时";
            if (secs >= 60) return secs / 60 + "分";
            return secs + "秒";
        }

        /// <summary>
        /// "02:05", or "01:02:05" from an hour up.
        /// </summary>
        public static string GetCountdown(long secs)
        {
            secs = Clamp(secs);
            return secs >= 3600 ? GetTimeHhmmss(secs) : GetTimeMmss(secs);
        }

        /// <summary>
        /// "2小时3分4秒", or "3分4秒" under an hour.
        /// </summary>
        public static string GetRemainTime(long secs)
        {
            return GetTimeHhmmss2(secs);
        }

        /// <summary>
        /// {seconds, minutes, hours} each as two digits: 3725 gives {"05", "02", "01"}.
        /// </summary>
        public static string[] GetTimeArrageToHMS(long secs)
        {
            secs = Clamp(secs);
            return new string[] { (secs % 60).ToString("D2"), (secs % 3600 / 60).ToString("D2"), (secs / 3600).ToString("D2") };
        }

        // ---- timestamps ----

        public static string GetTimeYyyymmdd(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd");
        }

        public static string GetTimeYyyymmdd2(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy年M月d日");
        }

        public static string GetTimeYyyymmdd3(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy/MM/dd");
        }

        public static string GetTimeYyyymmddHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm");
        }

        public static string GetTimeYyyymmddHhmmss(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string GetTimeYyyymmddHhmmss3(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy/MM/dd HH:mm:ss");
        }

        public static string GetTimeYyyymmddHhmmss4(long timestamp)
        {
            return GetTime(timestamp).ToString("yyyy年M月d日 HH:mm");
        }

        public static string GetTimeYyyymmddHhmmss5(long timestamp)
        {
            return GetTime(timestamp).ToString("M月d日 HH:mm:ss");
        }

        public static string GetTimeMMDD(long timestamp)
        {
            return GetTime(timestamp).ToString("M月d日");
        }

        public static string GetTimemmddHhmm(long timestamp)
        {
            return GetTime(timestamp).ToString("MM-dd HH:mm");
        }

        public static string GetTimemmddHhmm2(long timestamp)
        {
            return GetTime(timestamp).ToString("M月d日 HH:mm");
        }

        private static long Clamp(long secs)
        {
            return secs < 0 ? 0 : secs;
        }
    }
}
