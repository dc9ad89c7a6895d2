using System.Collections.Generic;

/// <summary>
/// Items whose use in exchanges is limited per day: how many times each may still go today, as
/// the server last told.
/// </summary>
public class UEDailyExchangeLimitMan
{
    private readonly Dictionary<uint, int> mRestTimes = new Dictionary<uint, int>();

    public UEGSS2CExchangeLimitItemInfo LastInfo { get; private set; }

    public void On_GSCmd_Daily_Exchange_Limit_DATA(UEGSS2CExchangeLimitItemInfo cmd)
    {
        LastInfo = cmd;
    }

    /// <summary>
    /// True only for an item with a daily limit; count is then the times left today.
    /// </summary>
    public bool GetItemRestTimes(uint itemId, out int count)
    {
        return mRestTimes.TryGetValue(itemId, out count);
    }
}
