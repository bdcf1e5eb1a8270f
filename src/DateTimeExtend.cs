/*
 * Formats a count of seconds, or a DateTime, as a zero-padded clock-style string. All overloads
 * are static and stateless; most are int extension methods. Each picks a layout from the size of
 * the value (minutes, hours, days) or from a type code. The day forms splice a translated day
 * label from ExlDataMgr between the day count and the clock part.
 */
using System;

public static class DateTimeExtend
{
    /// <summary>
    /// Uses only the minute and second of the DateTime and drops hours and days, so 13:05:09 gives
    /// "05:09".
    /// </summary>
    public static string ToMinuteSecondString(DateTime dateTime)
    {
        string strMinSec = string.Format("{0:D2}:{1:D2}", dateTime.Minute, dateTime.Second);
        return strMinSec;
    }

    /// <summary>
    /// Values of 3600 and above get HH:MM:SS, and smaller values get MM:SS; for example, 3725 gives
    /// hour 1 with 125 left over, which is 2 minutes and 5 seconds, so "01:02:05".
    /// </summary>
    public static string ToMinuteSecondString(this int seconds)
    {
        string strMinSec = string.Empty;
        if (seconds >= 3600)
        {
            int hour = seconds / 3600;
            int minute = seconds % 3600;
            int min = minute / 60;
            int sec = minute % 60;
            strMinSec = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }
        else
            strMinSec = string.Format("{0:D2}:{1:D2}", seconds / 60 % 60, seconds % 60);

        return strMinSec;
    }

    public static string ToHourMinuteSecondString(this int seconds)
    {
        // Always produces three fields; for example, 7265 gives 7265/3600 = 2, 7265/60%60 = 1 and
        // 7265%60 = 5, so "02:01:05".
        string strHourMinSec = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600 % 3600, seconds / 60 % 60, seconds % 60);
        return strHourMinSec;
    }

    public static string ToDayHourMinuteSecondString(this int seconds)
    {
        string strHourMinSec = string.Empty;
        // The test is strictly greater, so exactly 86400 takes the else branch and prints
        // "24:00:00"; 90061 gives 1, the day label, then "01:01:01".
        if (seconds > 86400)
            strHourMinSec = string.Format("{0:D}" + ExlDataMgr.GetTranslation("{1211132}") + " {1:D2}:{2:D2}:{3:D2}",
                seconds / 86400,
                seconds % 86400 / 3600,
                seconds % 86400 % 3600 / 60,
                seconds % 86400 % 3600 % 60);
        else
            strHourMinSec = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600 % 3600, seconds / 60 % 60, seconds % 60);

        return strHourMinSec;
    }

    public static string ToTimeFormatString(this int seconds, int type=0)
    {
        // Treats the value as seconds after 1970-01-01 and does no time-zone shift; type 0 gives
        // date and time, 1 the date only, 2 the time only, and any other type returns an empty
        // string.
        DateTime dt = new DateTime(1970, 1, 1);
        dt = dt.AddSeconds(seconds);
        string str = string.Empty;
        if(type ==0)
            str = dt.ToString("yy/MM/dd HH:mm:ss");
        if (type == 1)
            str = dt.ToString("yy/MM/dd");
        if (type == 2)
            str = dt.ToString("HH:mm:ss");

        return str;
    }

    /// <summary>
    /// Matches ToTimeFormatString but prints a four-digit year, so 0 with type 1 gives
    /// "1970/01/01".
    /// </summary>
    public static string ToTimeFormatStringByQuan(this int seconds, int type = 0)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        dt = dt.AddSeconds(seconds);
        string str = string.Empty;
        if(type ==0)
            str = dt.ToString("yyyy/MM/dd HH:mm:ss");
        if (type == 1)
            str = dt.ToString("yyyy/MM/dd");
        if (type == 2)
            str = dt.ToString("HH:mm:ss");
        return str;
    }

    public static string ToSmartTimeFormatString(this int seconds)
    {
        string strHourMinSec = string.Empty;
        // Chooses the shortest layout that keeps every non-zero unit: days, then HH:MM:SS, then
        // MM:SS; for example, 59 gives "00:59" and 3600 gives "01:00:00".
        if(seconds / 86400>0)
            strHourMinSec = string.Format("{0:d}" + ExlDataMgr.GetTranslation("{1211132}") + " {1:d2}:{2:d2}:{3:d2}",
                seconds / 86400,
                seconds % 86400 / 3600,
                seconds % 3600 / 60,
                seconds % 60);
        else if(seconds / 3600 >0)
            strHourMinSec = string.Format("{0:d2}:{1:d2}:{2:d2}",  seconds / 3600,   seconds % 3600 / 60,   seconds % 60);
        else
            strHourMinSec = string.Format("{0:d2}:{1:d2}",seconds % 3600 / 60, seconds % 60);

        return strHourMinSec;
    }
}
