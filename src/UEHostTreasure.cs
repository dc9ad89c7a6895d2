/// <summary>
/// The host's wealth: money (with the cap on it), cash and bound cash, vitality with its buys
/// today, and return honour points; the checks a cost is weighed against.
/// </summary>
public class UEHostTreasure
{
    public UEHostTreasure()
    {
        Cash = -1;
        BindCash = -1;
    }

    public long Money { get; set; }
    public long MoneyCapacity { get; set; }
    /// <summary>
    /// -1 until the server has told it.
    /// </summary>
    public long Cash { get; set; }
    public long BindCash { get; set; }
    public long CurVital { get; set; }
    public int VitalBuyTimes { get; set; }
    public long ReturnIntegral { get; set; }

    public void MoneyDeal(long amount)
    {
        Money += amount;
        if (Money < 0)
            Money = 0;
    }

    public bool CheckMoney(long need, bool notify)
    {
        bool enough = Money >= need;
        if (!enough && notify)
            UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_MONEY"), DlgTipMan.MessageType.ERROR);
        return enough;
    }

    /// <summary>
    /// has gives the cash counted: the cash, and the bound cash too when it may pay.
    /// </summary>
    public bool CheckCash(long need, ref long has, bool includeBindCash, bool notify)
    {
        has = (Cash > 0 ? Cash : 0) + (includeBindCash && BindCash > 0 ? BindCash : 0);
        bool enough = has >= need;
        if (!enough && notify)
            UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_CASH"), DlgTipMan.MessageType.ERROR);
        return enough;
    }

    public bool CheckBindCash(long need)
    {
        return BindCash >= (long)need;
    }

    public string GetMoneyStr()
    {
        return Money.ToString();
    }

    public string GetTotalCashStr()
    {
        return ((Cash > 0 ? Cash : 0) + (BindCash > 0 ? BindCash : 0)).ToString();
    }

    /// <summary>
    /// The vitality; with sign a gain shows its plus.
    /// </summary>
    public string GetVitalStr(bool sign)
    {
        return sign && CurVital > 0 ? "+" + CurVital : CurVital.ToString();
    }
}
