/// <summary>
/// The main menu: the buttons to the equipment, servants, welfare, league and title windows (their
/// red points are set by the red point man) and to the other windows, and the host's experience in
/// his level.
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
    public DlgButton _skillButton;
    public DlgButton _activityButton;
    public DlgButton _taskButton;
    public DlgButton _dungeonButton;
    public DlgButton _arenaButton;
    public DlgButton _mountButton;
    public DlgButton _rankButton;
    public DlgButton _campButton;
    public DlgButton _exchangeButton;
    public DlgButton _settingButton;
    public DlgButton _redPacketButton;
    public DlgButton _auctionButton;
    public DlgButton _generalizeButton;
    public DlgButton _marriageButton;

    /// <summary>
    /// Wires each button that is set. A missing button is skipped, both by the explicit null checks
    /// and inside SetOpen, so a layout can leave any of them out.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        if (null != _equipButton)
            _equipButton.SetOnClickCallback(EquipButtonOnClick);
        if (null != _minionButton)
            _minionButton.SetOnClickCallback(MinionButtonOnClick);
        if (null != _welfareButton)
            _welfareButton.SetOnClickCallback(WelfareButtonOnClick);
        if (null != ButtonLeague)
            ButtonLeague.SetOnClickCallback(LeagueButtonOnClick);
        if (null != ButtonTitle)
            ButtonTitle.SetOnClickCallback(TitleButtonOnClick);
        // These buttons only open their window; SetOpen binds one open call per window type.
        SetOpen<DlgSkillMain>(_skillButton);
        SetOpen<DlgActivityMain>(_activityButton);
        SetOpen<DlgTaskMain>(_taskButton);
        SetOpen<DlgDungeon>(_dungeonButton);
        SetOpen<DlgArenaMain>(_arenaButton);
        SetOpen<DlgMount>(_mountButton);
        SetOpen<DlgRanksMain>(_rankButton);
        SetOpen<DlgCampBattleInfo>(_campButton);
        SetOpen<DlgExchangeMain>(_exchangeButton);
        SetOpen<DlgGameSettingMain>(_settingButton);
        SetOpen<DlgRedPacketMain>(_redPacketButton);
        SetOpen<DlgAuctionMain>(_auctionButton);
        SetOpen<DlgGeneralizeMain>(_generalizeButton);
        if (null != _marriageButton)
            _marriageButton.SetOnClickCallback(MarriageButtonOnClick);
    }

    /// <summary>
    /// The exp bar and the daily-task label are refreshed on every show, not only once at init, so
    /// values that changed while the menu was hidden appear.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        DisplayExp();
        RefreshDailyTaskState();
    }

    void EquipButtonOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>(false);
    }

    /// <summary>
    /// Opens the minion window directly on its servant tab. If the window or its tab grid is
    /// missing, this call selects no tab.
    /// </summary>
    void MinionButtonOnClick()
    {
        DlgMinionMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>(false);
        if (dlg != null && dlg._gridViewTab != null)
        {
            dlg._gridViewTab.SelectCell(DlgMinionMain.SERVANT_TAB, true);
        }
    }

    /// <summary>
    /// Opens the charge window and clicks its welfare tab, passing null as the second argument.
    /// </summary>
    void WelfareButtonOnClick()
    {
        DlgChargeMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (dlg != null)
        {
            dlg.ClickTab(DlgChargeMain.ChargeTab.WELFARE, null);
        }
    }

    // The host's league opens its window; without one, the window that joins or creates one.
    void LeagueButtonOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GetLeague() != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(false);
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgLeagueJoinOrCreate>(false);
        }
    }

    // The host's marriage window: his engagement's, his marriage's, or the single's.
    void MarriageButtonOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // With no host the state falls back to SINGLE, so the single window opens.
        UEPlayerDef.MARRIAGE_STATE state = host != null ? host.MarriageState : UEPlayerDef.MARRIAGE_STATE.SINGLE;
        // ENGAGEMENT and REMOVE_ENGAGED lead to the engagement window, and WUSHUANG and INDIVORCE
        // lead to the marriage window. Every other state leads to the single window.
        if (state == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT || state == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedWedding>(false);
        }
        else if (state == UEPlayerDef.MARRIAGE_STATE.WUSHUANG || state == UEPlayerDef.MARRIAGE_STATE.INDIVORCE)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfo>(false);
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoSingle>(false);
        }
    }

    void TitleButtonOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgTitleMain>(false);
    }

    /// <summary>
    /// Shows the host's exp against the exp his level needs, taken from the level-exp config. A
    /// missing host, ext prop or data man leaves both widgets unchanged.
    /// </summary>
    public void DisplayExp()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (host == null || host.ExtProp == null || dataMan == null)
        {
            return;
        }

        DATA_TYPE type;
        PLAYER_LEVELEXP_CONFIG levelExp = dataMan.GetData(UEDataUtil.PLAYER_LEVELEXP_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out type) as PLAYER_LEVELEXP_CONFIG;
        // need is 0 when the config is missing or the level falls outside player_levels, so the
        // bar shows 0 instead of dividing by zero. For example, exp 300 at a level needing 1200
        // gives a bar of 0.25 and the label 300/1200.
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
        // The task man writes the text into result by ref; if it writes nothing, the label is set
        // to empty.
        string result = string.Empty;
        hostTask.GetDailyTaskCompleteResult(ref result, UETaskUIMan.TASK_DATELY_TYPE.Daily);
        _dailyTaskLabel.text = result;
    }

    /// <summary>
    /// The delegate captures T, so each button opens its own window type with the same false
    /// argument as the other handlers. A null button is ignored.
    /// </summary>
    private void SetOpen<T>(DlgButton button) where T : DlgPanel
    {
        if (button != null)
        {
            button.SetOnClickCallback(delegate { UEGlobal.GetUIMan().OpenDialog<T>(false); });
        }
    }
}
