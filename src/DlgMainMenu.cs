/// <summary>
/// The main menu: the buttons to the equipment, servants, welfare, league and title windows (their
/// red points are set by the red point man), and the host's experience in his level.
/// </summary>
public class DlgMainMenu : DlgPanel
{
    public DlgButton _equipButton;
    public DlgButton _minionButton;
    public DlgButton _welfareButton;
    public DlgButton ButtonLeague;
    public DlgButton ButtonTitle;
    public UISlider _expBar;
    public UILabel _expLabel;
    public UILabel _dailyTaskLabel;
    public DlgButton _exchangeButton;
    public DlgButton _settingButton;
    public DlgButton _redPacketButton;
    public DlgButton _auctionButton;

    public override void OnInit()
    {
        base.OnInit();
        _exchangeButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgExchangeMain>(false); });
        _settingButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgGameSettingMain>(false); });
        _redPacketButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgRedPacketMain>(false); });
        _auctionButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>(false); });
        _welfareButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false).ClickTab(DlgChargeMain.ChargeTab.WELFARE, null); });
    }

    public override void OnShow()
    {
        base.OnShow();
        DisplayExp();
        RefreshDailyTaskState();
    }

    // The experience needed for a level is in the player level experience config (385).
    public void DisplayExp()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (host == null || host.ExtProp == null || dataMan == null)
        {
            return;
        }

        DATA_TYPE type;
        PLAYER_LEVELEXP_CONFIG levelExp = dataMan.GetData(385U, ID_SPACE.ID_SPACE_CONFIG, out type) as PLAYER_LEVELEXP_CONFIG;
        long need = levelExp != null && host.Level >= 0 && host.Level < levelExp.player_levels.Length ? levelExp.player_levels[host.Level].need_exp : 0;

        if (_expBar != null)
        {
            _expBar.value = need > 0 ? (float)host.ExtProp.exp / need : 0f;
        }
        if (_expLabel != null)
        {
            _expLabel.text = host.ExtProp.exp + "/" + need;
        }
    }

    // The daily tasks done out of all, as the host task man counts them.
    public void RefreshDailyTaskState()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (_dailyTaskLabel == null || hostTask == null)
        {
            return;
        }
        string result = string.Empty;
        hostTask.GetDailyTaskCompleteResult(ref result, UETaskUIMan.TASK_DATELY_TYPE.Daily);
        _dailyTaskLabel.text = result;
    }
}
