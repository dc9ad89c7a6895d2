/// <summary>
/// The exchange of cash for money: the money the host has, his vital, the times he exchanged
/// today, and what the last exchange cost and gave.
/// </summary>
public class DlgMidas : DlgPanel
{
    public UILabel _moneyLabel;
    public UILabel _vitalLabel;
    public UILabel _timesLabel;
    public UILabel _costLabel;
    public UILabel _gainLabel;
    public UILabel _goldLabel;

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void SetGetMoney(int use_cash, int use_bindcash, int get_money, int times_today)
    {
        if (_costLabel != null)
        {
            _costLabel.text = (use_cash + use_bindcash).ToString();
        }
        if (_gainLabel != null)
        {
            _gainLabel.text = get_money.ToString();
        }
        SetTimes(times_today);
        Refresh();
    }

    public void SetGoldNum(long gold)
    {
        if (_goldLabel != null)
        {
            _goldLabel.text = gold.ToString();
        }
    }

    public void SetTimes(int times_today)
    {
        if (_timesLabel != null)
        {
            _timesLabel.text = times_today.ToString();
        }
    }

    public void DisplayVital()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (_vitalLabel != null && treasure != null)
        {
            _vitalLabel.text = treasure.GetVitalStr(false);
        }
    }

    // The money and vital shown may have changed with the daily tasks.
    public void RefreshDailyTaskState()
    {
        Refresh();
    }

    private void Refresh()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (_moneyLabel != null && treasure != null)
        {
            _moneyLabel.text = treasure.GetMoneyStr();
        }
        DisplayVital();
    }
}
