/*
 * Converts between Unix-style second counts and local DateTime values, measuring from the Unix
 * epoch shifted into local time. It also formats dates as text.
 */
using System;

namespace ZalveNix
{
    public class Timestamp
    {
        public static DateTime StampToDateTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10^7, turning them into 100 ns
            // ticks: "60" becomes 600000000 ticks, one minute. Non-numeric text throws.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }

        public static string StampToDateTimeStr(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            // The / in this format is replaced by the current culture's date separator.
            return dtStart.Add(toNow).ToString("yyyy/MM/dd HH:mm:ss");
        }

        public static int DateTimeToStamp(DateTime time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The int cast drops fractional seconds.
            return (int)(time - startTime).TotalSeconds;
        }

        public static int NowToStamp()
        {
            DateTime now = DateTime.Now;
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (int)(now - startTime).TotalSeconds;
        }
    }

    public static class TimeCov
    {
        public static string ToDateTimeStr(this DateTime dt)
        {
            // Hyphenated, 24-hour form, the one CDBNet sends for client_time and the other time
            // fields.
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
