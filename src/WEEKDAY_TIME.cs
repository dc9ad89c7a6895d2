using System;

/// <summary>
/// A time in the week: weekday 1 (Monday) to 7 (Sunday), or -1 for every day.
/// </summary>
public class WEEKDAY_TIME
{
    public int weekday;
    public int hour;
    public int minute;
    public int second;

    public bool IsValid()
    {
        return (weekday == -1 || (weekday >= 1 && weekday <= 7)) && hour >= 0 && hour < 24 && minute >= 0 && minute < 60 && second >= 0 && second < 60;
    }

    /// <summary>
    /// Whether time has reached this point of its week (of its day, for every day).
    /// </summary>
    public bool TimeIsOver(DateTime time)
    {
        int day = time.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
        if (weekday != -1 && day != weekday)
        {
            return day > weekday;
        }
        return time.TimeOfDay >= new TimeSpan(hour, minute, second);
    }
}
