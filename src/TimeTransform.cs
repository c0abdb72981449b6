using System;
using System.Text;

/// <summary>
/// Time texts for the Lua UI. Durations are in seconds; the clock forms read "hh:mm:ss", the labelled
/// ones use the units 天 时 分 秒. Timestamps are Unix seconds shown in local time.
/// </summary>
public class TimeTransform
{
    private static TimeTransform _instance;
    private static readonly string[] units = { "天", "时", "分", "秒" };

    public static TimeTransform getInstance()
    {
        if (_instance == null)
        {
            _instance = new TimeTransform();
        }
        return _instance;
    }

    /// <summary>
    /// num padded on the left to length with the first character of flag, e.g. (5, 2, "0") gives "05".
    /// </summary>
    public string secondFill(int num, int length, string flag)
    {
        return secondFill(num.ToString(), length, flag);
    }

    public string secondFill(string num, int length, string flag)
    {
        return num.PadLeft(length, string.IsNullOrEmpty(flag) ? '0' : flag[0]);
    }

    private static int[] split(long s)
    {
        return new int[] { (int)(s / 86400), (int)(s % 86400 / 3600), (int)(s % 3600 / 60), (int)(s % 60) };
    }

    /// <summary>
    /// "1天02:03:04" from day on, "26:03:04" from hour on; without isfull leading zero units go.
    /// </summary>
    private static string clock(long s, int from, bool isfull)
    {
        int[] p = split(s);
        if (from == 1)
        {
            p[1] += p[0] * 24;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = from; i < 4; i++)
        {
            if (i < 2 && p[i] == 0 && !isfull && sb.Length == 0)
            {
                continue;
            }
            if (sb.Length > 0)
            {
                sb.Append(i == 1 ? "天" : ":");
            }
            sb.Append(i == 0 ? p[i].ToString() : p[i].ToString("00"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The units first..last with their values; leading zero units are left out unless isfull.
    /// </summary>
    private static string labelled(long s, int first, int last, bool isfull)
    {
        int[] p = split(s);
        if (first > 0)
        {
            p[first] += first == 1 ? p[0] * 24 : first == 2 ? p[0] * 1440 + p[1] * 60 : 0;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = first; i <= last; i++)
        {
            if (p[i] != 0 || isfull || sb.Length > 0 || i == last)
            {
                sb.Append(p[i]).Append(units[i]);
            }
        }
        return sb.ToString();
    }

    private static int largest(int[] p)
    {
        int i = 0;
        while (i < 3 && p[i] == 0)
        {
            i++;
        }
        return i;
    }

    /// <summary>"01:02:03"; without isfull a zero hour is left out: "02:03".</summary>
    public string transSeconds1(int s, bool isfull)
    {
        return clock(s, 1, isfull);
    }

    /// <summary>"1天02:03:04"; without isfull a zero day (and then a zero hour) is left out.</summary>
    public string transSeconds3(int s, bool isfull)
    {
        return clock(s, 0, isfull);
    }

    /// <summary>"1天2时3分4秒"; withSeconds false stops at minutes.</summary>
    public string transSeconds6(int s, bool withSeconds, bool isfull)
    {
        return labelled(s, 0, withSeconds ? 3 : 2, isfull);
    }

    /// <summary>"mm:ss" with all minutes, e.g. 3725 gives "62:05".</summary>
    public string transSeconds9(int s)
    {
        return (s / 60).ToString("00") + ":" + (s % 60).ToString("00");
    }

    /// <summary>"2时3分" with all hours.</summary>
    public string transSeconds11(int s)
    {
        return labelled(s, 1, 2, false);
    }

    /// <summary>"3分4秒" with all minutes.</summary>
    public string transSeconds12(int s)
    {
        return labelled(s, 2, 3, false);
    }

    /// <summary>"1天2时".</summary>
    public string transSeconds14(int s)
    {
        return labelled(s, 0, 1, false);
    }

    /// <summary>The two largest units, "1天2时" or "3分4秒"; isfull keeps all four.</summary>
    public string transSeconds15(int s, bool isfull)
    {
        int i = largest(split(s));
        return isfull ? labelled(s, 0, 3, true) : labelled(s, i, Math.Min(i + 1, 3), false);
    }

    /// <summary>The largest unit only, "3天", "5时", "2分" or "10秒".</summary>
    public string transTimeLeft(int s)
    {
        int[] p = split(s);
        int i = largest(p);
        return p[i] + units[i];
    }

    /// <summary>How long ago, by the largest unit: "3天前".</summary>
    public string abortSeconds(int s)
    {
        return transTimeLeft(s) + "前";
    }

    private static DateTime local(long unixSeconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).LocalDateTime;
    }

    /// <summary>"2020-01-02 03:04:05".</summary>
    public string transSeconds2(long t)
    {
        return local(t).ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>"2020-01-02".</summary>
    public string transSeconds4(long t)
    {
        return local(t).ToString("yyyy-MM-dd");
    }

    /// <summary>The date with flag between its parts, e.g. "2020/01/02" for "/".</summary>
    public string transSeconds8(ulong t, string flag)
    {
        DateTime d = local((long)t);
        return d.Year + flag + d.Month.ToString("00") + flag + d.Day.ToString("00");
    }

    /// <summary>Month and day with flag between them, then the time: "01/02 03:04" for "/".</summary>
    public string transSeconds13(long t, string flag)
    {
        DateTime d = local(t);
        return d.Month.ToString("00") + flag + d.Day.ToString("00") + " " + d.ToString("HH:mm");
    }

    /// <summary>A timestamp given as text, as "2020-01-02 03:04:05".</summary>
    public static string getFormatNormalTime(string t)
    {
        return local(long.Parse(t)).ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>A timestamp given as text, as "03:04:05".</summary>
    public static string getFormatNormalTime2(string t)
    {
        return local(long.Parse(t)).ToString("HH:mm:ss");
    }

    public static string GetUnix()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
    }
}
