/*
 * A What's New row shown only inside an optional local-time window; DoesCurrentTimeDisplay
 * compares DateTime.Now with beginTime and endTime.
 */
using System;
using System.Globalization;

public class UIDataWhatsNew : UIDataBase
{
    public bool isshow;
    public string descTitle;
    // "yyyy-MM-dd HH:mm" in local time; an empty bound leaves that side open.
    public string beginTime;
    public string endTime;

    public bool DoesCurrentTimeDisplay()
    {
        DateTime now = DateTime.Now;
        DateTime time;
        // A bound that fails to parse in the exact format is skipped like an empty one; now equal
        // to beginTime still displays.
        if (!string.IsNullOrEmpty(beginTime) && DateTime.TryParseExact(beginTime, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) && now < time)
        {
            return false;
        }
        // Equal to endTime still displays; only a later time hides it.
        if (!string.IsNullOrEmpty(endTime) && DateTime.TryParseExact(endTime, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) && now > time)
        {
            return false;
        }
        return true;
    }
}
