/*
 * Converts between Unix-epoch second counts and .NET DateTime values, and renders them as
 * countdowns, day counts and mail timestamps. Seconds become ticks either through TimeSpan(0,0,s)
 * or by appending seven zeros, since one second is ten million ticks. Local times are the local
 * rendering of 1970-01-01 plus a second count. GetUtcTime supplies the current time that the
 * elapsed-time methods subtract from.
 */
using System;
using UnityEngine;

public class TimeUtil
{
    /// <summary>
    /// Seconds the local zone is ahead of UTC, measured at the epoch date; a zone eight hours ahead
    /// gives 28800.
    /// </summary>
    public static int GetTimeZoneOffset()
    {
        DateTime start = new DateTime(1970, 1, 1);
        DateTime old = TimeZone.CurrentTimeZone.ToLocalTime(start);
        TimeSpan span = new TimeSpan(old.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks);
        return (Int32)(span.TotalSeconds);
    }
    public static int GetUtcTime()
    {
        TimeSpan span = new TimeSpan(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks);
        return (Int32)(span.TotalSeconds);
    }

    /// <summary>
    /// True throughout the first UTC hour of each day, not just at a single instant.
    /// </summary>
    public static bool IsResetGameTime()
    {
        DateTime dtUtc = DateTime.UtcNow;

        if (dtUtc.Hour == 0) return true;

        return false;
    }

    /// <summary>
    /// Whole days from now to utcTime, truncated toward zero: 36 hours ahead gives 1, 12 hours
    /// ahead gives 0, and past times give 0 or less.
    /// </summary>
    public static int TimeStamp2Day(int utcTime)
    {
        TimeSpan span = new TimeSpan(0, 0, utcTime - GetUtcTime());

        return (int)span.TotalDays;
    }

    /// <summary>
    /// Counts local calendar-day boundaries, A minus B, by comparing the two midnights: 00:30 on
    /// the 3rd against 23:50 on the 2nd gives 1.
    /// </summary>
    public static int GetCalendarDay(int utcA, int utcB)
    {
        DateTime dtA = GetLocalDateTimeFromUtc(utcA);
        DateTime dtB = GetLocalDateTimeFromUtc(utcB);

        TimeSpan span = new TimeSpan(new DateTime(dtA.Year, dtA.Month, dtA.Day, 0, 0, 0).Ticks - new DateTime(dtB.Year, dtB.Month, dtB.Day, 0, 0, 0).Ticks);

        return (int)span.TotalDays;
    }

    public static int TimeSpan2Day(int time)
    {
        TimeSpan span = new TimeSpan(0, 0, time);
        return (int)(span.TotalDays);
    }

    /// <summary>
    /// Hours are not wrapped at 24, so 90061 seconds gives 25:01:01.
    /// </summary>
    public static string TimeSpan2Hms(int time)
    {
        TimeSpan span = new TimeSpan(0, 0, time);
        return (((int)(span.TotalHours)).ToString().PadLeft(2, '0')) + ":" + span.Minutes.ToString().PadLeft(2, '0') + ":" + span.Seconds.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// Chooses the label by elapsed 24-hour periods, not by calendar date: 30 hours ago reads as
    /// yesterday with the time, and 50 hours ago reads as yyyy-MM-dd HH:mm.
    /// </summary>
    public static string Timestamp2MialTime(int timeStamp)
    {
        string dateTime;
        TimeSpan time = new TimeSpan(0, 0, TimeUtil.GetUtcTime() - timeStamp);
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = Int64.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime targetDt = dt.Add(toNow);

        if ((int)time.TotalDays <= 1)
        {
            string dayStr;
            if ((int)time.TotalDays == 0)
                dayStr = StringUtil.GetI18nText("text_today") + " ";
            else
                dayStr = StringUtil.GetI18nText("text_yesterday") + " ";

            dateTime = dayStr + targetDt.Hour.ToString().PadLeft(2, '0') + ":" + targetDt.Minute.ToString().PadLeft(2, '0');
        }
        else
        {
            dateTime = targetDt.Year + "-" + targetDt.Month.ToString().PadLeft(2, '0') + "-" + targetDt.Day.ToString().PadLeft(2, '0') + " " + targetDt.Hour.ToString().PadLeft(2, '0') + ":" + targetDt.Minute.ToString().PadLeft(2, '0');
        }
        return dateTime;
    }

    /// <summary>
    /// Days left in the local month after today: the 30th of a 31-day month gives 1, and the last
    /// day gives 0.
    /// </summary>
    public static int GetDaysInMonth()
    {
        return DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) - DateTime.Now.Day;
    }

    public static DateTime GetLocalDateTimeFromUtc(int utcTime)
    {
        DateTime dtBeginTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        long lTime = Int64.Parse(utcTime + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);

        return dtBeginTime.Add(toNow);
    }

    /// <summary>
    /// Uses days only above one whole day, so 100000 seconds (1.16 days) reads as 27 hours. Under a
    /// minute, or a negative value, gives the within-one-minute text, and an Unknown language gives
    /// an empty string.
    /// </summary>
    public static string GetLastTimeRoughDesc(int seconds)
    {
        GameManager game = MgrHelper.GameMgr;

        TimeSpan ts = new TimeSpan(0, 0, seconds);
        int day = (int)ts.TotalDays;
        if (day > 1)
        {
            if (SettingUtil.GetLangulage() == enLangulage.English)
                return string.Format("{0} day", day);
            else if (SettingUtil.GetLangulage() == enLangulage.Simplified)
                return string.Format("{0}天", day);
            else if (SettingUtil.GetLangulage() == enLangulage.Traditional)
                return string.Format("{0}天", day);
        }

        int hour = (int)ts.TotalHours;
        if (hour > 0)
        {
            if (SettingUtil.GetLangulage() == enLangulage.English)
                return string.Format("{0} hours", hour);
            else if (SettingUtil.GetLangulage() == enLangulage.Simplified)
                return string.Format("{0}小時", hour);
            else if (SettingUtil.GetLangulage() == enLangulage.Traditional)
                return string.Format("{0}小時", hour);
        }

        int minute = (int)ts.TotalMinutes;
        if (minute > 0)
        {
            if (SettingUtil.GetLangulage() == enLangulage.English)
                return string.Format("{0} minutes", minute);
            else if (SettingUtil.GetLangulage() == enLangulage.Simplified)
                return string.Format("{0}分鐘", minute);
            else if (SettingUtil.GetLangulage() == enLangulage.Traditional)
                return string.Format("{0}分鐘", minute);
        }

        if (SettingUtil.GetLangulage() == enLangulage.English)
            return "In one minutes";
        else if (SettingUtil.GetLangulage() == enLangulage.Simplified)
            return "1分鐘內";
        else if (SettingUtil.GetLangulage() == enLangulage.Traditional)
            return "1分鐘內";
        return string.Empty;
    }
}
