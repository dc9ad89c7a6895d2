/// <summary>
/// The host's vital: how much he has, how many times he bought some today and the change just
/// made; his money; the strength gained.
/// </summary>
public class DlgStrengthPoint : DlgPanel
{
    public UILabel _vitalLabel;
    public UILabel _timesLabel;
    public UILabel _deltaLabel;
    public UILabel _moneyLabel;
    public UILabel _strengthLabel;

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    // reason tells why the vital changed; the dialog shows only the change.
    public void SetVital(int vital, int times_today, int delta, int reason)
    {
        if (_vitalLabel != null)
        {
            _vitalLabel.text = vital.ToString();
        }
        if (_timesLabel != null)
        {
            _timesLabel.text = times_today.ToString();
        }
        if (_deltaLabel != null)
        {
            _deltaLabel.text = delta > 0 ? "+" + delta : (delta < 0 ? delta.ToString() : string.Empty);
        }
    }

    public void DisplayMoney()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (_moneyLabel != null && treasure != null)
        {
            _moneyLabel.text = treasure.GetMoneyStr();
        }
    }

    public void SetStrengthNum(long strength)
    {
        if (_strengthLabel != null)
        {
            _strengthLabel.text = strength.ToString();
        }
    }

    // The vital and the money shown may have changed with the daily tasks.
    public void RefreshDailyTaskState()
    {
        Refresh();
    }

    private void Refresh()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (treasure != null)
        {
            SetVital((int)treasure.CurVital, treasure.VitalBuyTimes, 0, 0);
        }
        DisplayMoney();
    }
}
