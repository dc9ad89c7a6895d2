using System;

public class UETimeUtil
{
    private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly System.Diagnostics.Stopwatch mClock = System.Diagnostics.Stopwatch.StartNew();

    /// <summary>
    /// Milliseconds since the client started; wraps after about 49 days like any uint counter.
    /// </summary>
    public static uint GetMilliSecond()
    {
        return (uint)mClock.ElapsedMilliseconds;
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, the unit of the server's time stamps.
    /// </summary>
    public static int GetTime()
    {
        return (int)(DateTime.UtcNow - EPOCH).TotalSeconds;
    }

    /// <summary>
    /// Turns a time stamp in seconds into a date. Unspecified kind is how server local times are
    /// shown: the stamp has already been moved by the server's zone bias.
    /// </summary>
    public static DateTime MakeTime(int time, DateTimeKind kind)
    {
        DateTime date = EPOCH.AddSeconds(time);
        return DateTime.SpecifyKind(date, kind);
    }

    public static DateTime GetServDateTime()
    {
        UEGame game = UEGlobal.GetGame();
        if (game == null)
            return MakeTime(GetTime(), DateTimeKind.Unspecified);
        return game.GetServLocalTime();
    }

    public static string GetServerTimeStr()
    {
        return GetServDateTime().ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Days from begin to end. With byDate the time of day is ignored, so 23:00 to 01:00 of the
    /// next day counts as one day; otherwise only whole 24-hour spans count.
    /// </summary>
    public static int GetIntervalDay(DateTime begin, DateTime end, bool byDate)
    {
        if (byDate)
            return (int)(end.Date - begin.Date).TotalDays;
        return (int)Math.Floor((end - begin).TotalDays);
    }

    /// <summary>
    /// Whether two server time stamps fall on the same day of the server's calendar.
    /// </summary>
    public static bool InSameDay(int time1, int time2)
    {
        int bias = 0;
        UEGame game = UEGlobal.GetGame();
        if (game != null)
            bias = game.TimeZonebias * 60;
        return MakeTime(time1 - bias, DateTimeKind.Unspecified).Date == MakeTime(time2 - bias, DateTimeKind.Unspecified).Date;
    }
}
