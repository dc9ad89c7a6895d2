/*
 * Drives the main in-game HUD panel: it wires its buttons to handlers that open other dialogs or
 * send requests, and keeps indicators in sync with game state. Tick runs NormalTick every call for
 * the mount cooldown cover and the exp speed-up tip, and runs SlowTick only when a throttling
 * counter fills. SlowTick refreshes the map label, the center welfare buttons, bag alarm, instance
 * timer, team match, record panels, mount button and marriage nodes. OnShow performs a full
 * refresh and switches the HUD between its newbie-instance layout and its normal layout. OnInit
 * must run first, because it creates the counters that the tick methods read.
 */
using System;
using System.Text;
using UnityEngine;

public class DlgMain : DlgPanel
{

    public DlgButton _openMainButtons;
    public DlgButton _tabButton;
    public DlgButton _changeViewBtn;

    public DlgButton _robotBtn;

    public DlgButton _mapBtn;
    public UILabel _curViewLabel;
    public UILabel _line;
    public UILabel _map;

    public UISprite _robotSprite;

    public DlgButton ReleaseHug;
    public DlgButton MountBtn;
    public UISprite MountBtnCover;
    public DlgButton TeamMatchBtn;
    public DlgButton TeamBtn;
    public DlgButton SkipStoryBtn;
    public DlgButton FriendBtn;
    public DlgButton MailBtn;
    public GameObject NewMsgFlag;
    public GameObject NewMailFlag;
    public DlgButton BagBtn;
    public DlgLocalInfo LocalInfo;
    public DlgButton ExpCompensationBtn;
    public DlgButton BuyBackBtn;
    public DlgButton OpenServerBtn;

    public UILabel LabPKLeftTime;

    public DlgButton ScreenShotBtn;

    public DlgAutoMoving _IsAutoMovingObj;

    public GameObject _TopRight;
    public GameObject _TopLeft;

    public GameObject _DownRight;

    public GameObject _DynamaicTopLeft;
    public GameObject _NewbieTopLeft;

    public GameObject _BagFullAlarm;

    /// <summary>
    /// Objects hidden together by ShowObjsInFirst when the host is in the newbie instance, and
    /// shown again otherwise; null entries are skipped.
    /// </summary>
    public GameObject[] HideInFirstObjs;
    public GameObject EngagedNode;
    public GameObject CancelEngagedNode;
    public GameObject DivorceNode;

    public DlgButton ExpSpeedUpBtn;
    public GameObject ExpSpeedUpTip;

    public UILabel TowerExpAdd_Label;

    /// <summary>
    /// Tween group ID that CheckBagBtn plays or resets on the bag button's GameObject.
    /// </summary>
    const int bagGroupTweenId = 51;
    /// <summary>
    /// True when the bag "full" tween has not been played for the current full state; CheckBagBtn
    /// clears it after playing and sets it again once room returns, so the tween fires once per
    /// transition rather than every slow tick.
    /// </summary>
    bool isFirstPlaybagTween = true;

    /// <summary>
    /// Created anew by each MountBtnOnClick and set back to null by NormalTick once full; a null
    /// value means no mount cooldown is running.
    /// </summary>
    UECounter mMountCounter;
    /// <summary>
    /// Throttles SlowTick: Tick advances it once per call with no argument, and SlowTick runs and
    /// the counter resets whenever it reports full.
    /// </summary>
    private UECounter mSlowTickCounter;
    private const int SLOW_TICK_FRAME_INTERNAL = 5;
    /// <summary>
    /// Times how long ExpSpeedUpTip stays visible after a click, in the units of
    /// UEGlobal.GetTickTime(); while paused, the tip is hidden.
    /// </summary>
    UECounter mExpSpeedUpCounter;

    /// <summary>
    /// Last duel seconds value that SetDuelLeftSec handled; repeated values are ignored. It starts
    /// at -1 so the first non-negative value always counts as a change.
    /// </summary>
    int mPKLeftSecRec = -1;
    /// <summary>
    /// SetDuelLeftSec shows the duel label only at or below this many seconds and plays the tween
    /// exactly at this value.
    /// </summary>
    const int mPKLeftSecTweenTime = 30;
    const int mPKLeftSecTweenID = 80;
    /// <summary>
    /// Cached tower exp bonus percent currently on TowerExpAdd_Label; -1 means the label is hidden,
    /// so any positive percent differs from it and is written.
    /// </summary>
    int mTowerExpAdd = -1;

    public DlgMain()
    {

    }

    public override void OnInit()
    {
        // Base initialisation runs before the counters are created. The speed-up counter starts
        // paused so the tip stays hidden until ExpSpeedUpClick unpauses it.
        base.OnInit();
        mExpSpeedUpCounter = new UECounter();
        mExpSpeedUpCounter.period = 3000;
        mExpSpeedUpCounter.pause = true;
        mSlowTickCounter = new UECounter();
        mSlowTickCounter.period = SLOW_TICK_FRAME_INTERNAL;
        // Closes DlgProgressBar when the main HUD initialises.
        UEGlobal.GetUIMan().CloseDialog<DlgProgressBar>();
        if (_IsAutoMovingObj != null)
        {
            _IsAutoMovingObj.Hide();
        }
        // Each callback is bound only when its button is assigned in the scene, so any of these
        // fields may be left empty without breaking init.
        if (null != _openMainButtons)
            _openMainButtons.SetOnClickCallback(MainButtonsOnClick);
        if (null != _tabButton)
            _tabButton.SetOnClickCallback(TabButtonOnClick);
        if (null != _changeViewBtn)
            _changeViewBtn.SetOnClickCallback(ChangeViewOnClick);
        if (null != _robotBtn)
            _robotBtn.SetOnClickCallback(ChangeRobotState);
        if (null != _mapBtn)
            _mapBtn.SetOnClickCallback(MapButtonOnClick);
        if (null != ReleaseHug)
            ReleaseHug.SetOnClickCallback(ReleaseHugButtonOnClick);

        if (null != MountBtn)
            MountBtn.SetOnClickCallback(MountBtnOnClick);

        if (null != TeamMatchBtn)
            TeamMatchBtn.SetOnClickCallback(TeamMatchOnClick);
        if (null != TeamBtn)
            TeamBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgTeamMate>(false); });

        if (MountBtnCover != null)
            MountBtnCover.gameObject.SetActive(false);

        if (null != SkipStoryBtn)
            SkipStoryBtn.SetOnClickCallback(SkipStoryBtnOnClick);
        if (null != FriendBtn)
            FriendBtn.SetOnClickCallback(FriendBtnOnClick);
        if (null != MailBtn)
            MailBtn.SetOnClickCallback(MailBtnOnClick);
        if (null != BagBtn)
            BagBtn.SetOnClickCallback(BagBtnOnClick);
        if (null != ExpCompensationBtn)
            ExpCompensationBtn.SetOnClickCallback(ExpCompensationBtnClick);
        if (null != BuyBackBtn)
            BuyBackBtn.SetOnClickCallback(BuyBackBtnClick);
        if (null != OpenServerBtn)
            OpenServerBtn.SetOnClickCallback(OpenServerBtnClick);
        if (null != ExpSpeedUpBtn)
            ExpSpeedUpBtn.SetOnClickCallback(ExpSpeedUpClick);
        if (LabPKLeftTime != null)
            LabPKLeftTime.gameObject.SetActive(false);

        if (null != ScreenShotBtn)
        {
            // The screenshot button is visible only when the SDK reports that sharing is
            // available.
            ScreenShotBtn.Show(SDKMan.GetInstance().CanShare());
            ScreenShotBtn.SetOnClickCallback(ScreenShotClick);
        }
        // Initial sync: the camera view label and the priority-ordered center buttons are set
        // here, before the first SlowTick runs.
        UpdateViewLabel();

        CheckCenterBtns();

        DlgMainTask task = GetDialog<DlgMainTask>();
        if (null != task)
        {
            task.Show();
        }
    }

    /// <summary>
    /// Opens the exp compensation dialog. Inside the chaos maze map it shows a forbid notice;
    /// otherwise it opens the dialog only when the manager exists and allows the small button, and
    /// the server is not central. If these later conditions fail, nothing happens and no notice is
    /// shown.
    /// </summary>
    void ExpCompensationBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEExpCompensationMan expMan = UEGlobal.GetExpCompensation();
        if (expMan != null && expMan.CanShowSmalExpBtn && !(UEGlobal.IsServerCentral()) && !UEPlayerUtil.IsHostInChaosMazeMap())
        {
            DlgExpCompensation temp = UEGlobal.GetUIMan().OpenDialog<DlgExpCompensation>(false);
            if (temp != null)
            {
                temp.UpdateView();
            }
        }
    }
    /// <summary>
    /// Records that the open-server button was clicked and saves the config; CheckCenterBtns reads
    /// this flag and hides the button from then on. It then opens the charge dialog on the welfare
    /// tab with the open-server activity preselected.
    /// </summary>
    void OpenServerBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetConfig() != null)
        {
            UEGlobal.GetConfig().GameSet.hasClickOpenServerBtn = true;
            UEGlobal.GetConfig().SaveGameConfigs(true);
        }
        DlgChargeMain test = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (null != test)
        {
            // ClickTab is given the open-server activity, which may be null here. The welfare
            // sub-dialog is only told to select the activity by ID when the activity exists,
            // because GetID needs a non-null activity.
            test.ClickTab(DlgChargeMain.ChargeTab.WELFARE, UEGlobal.GetWelfareMan().GetOpenServerActivity());
            DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
            if (dlgWelfare != null && UEGlobal.GetWelfareMan() != null && UEGlobal.GetWelfareMan().GetOpenServerActivity() != null)
            {
                dlgWelfare.SelectActivity(UEGlobal.GetWelfareMan().GetOpenServerActivity().GetID());
            }
        }
    }
    /// <summary>
    /// Opens the charge dialog on the welfare tab at the buy-back activity. Activity ID -2 is used
    /// both to look the activity up and to select it in DlgWelfare, so the two values must stay the
    /// same.
    /// </summary>
    void BuyBackBtnClick()
    {
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgChargeMain test = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (null != test)
        {
            UEWelfareMan wMan = UEGlobal.GetWelfareMan();
            UEWelfareBase btActivity = null;
            if (wMan != null)
            {
                btActivity = wMan.GetActivityByID(-2);
            }
            test.ClickTab(DlgChargeMain.ChargeTab.WELFARE, btActivity);
            DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
            if (dlgWelfare != null)
            {
                dlgWelfare.SelectActivity(-2);
            }
        }
    }

    /// <summary>
    /// Restarts the speed-up counter from zero and unpauses it. NormalTick then shows ExpSpeedUpTip
    /// until IncCounter returns true, then hides it again.
    /// </summary>
    void ExpSpeedUpClick()
    {
        if (mExpSpeedUpCounter != null)
        {
            mExpSpeedUpCounter.Reset();
            mExpSpeedUpCounter.pause = false;
        }
    }
    /// <summary>
    /// Opens the inventory on the tab that needs attention. The first pass asks for room for 1 in
    /// each CheckPackRoom argument position; the second argument maps to tab 0, the third to tab 1
    /// and the first to tab 2. A second pass repeats the checks with 5. If everything fits, the tab
    /// index saved in the config is used, or 0 when there is no config.
    /// </summary>
    void BagBtnOnClick()
    {
        // The server-central check comes before the chaos maze check, so the ARENA_FORBID notice
        // takes priority when both apply.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEGlobal.GetHostPackSet() != null)
        {
            DlgInventory tempDlg = UEGlobal.GetUIMan().OpenDialog<DlgInventory>(false);
            if (tempDlg != null)
            {
                // The else-if chain stops at the first failing check. For example, if the first
                // argument position lacks room for 1 but the other two have room, the first two
                // checks pass and the third selects tab 2.
                if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 1, 0, false))
                {
                    tempDlg._tabView.SelectCell(0, true);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 0, 1, false))
                {
                    tempDlg._tabView.SelectCell(1, true);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(1, 0, 0, false))
                {
                    tempDlg._tabView.SelectCell(2, true);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 5, 0, false))
                {
                    tempDlg._tabView.SelectCell(0, true);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(0, 0, 5, false))
                {
                    tempDlg._tabView.SelectCell(1, true);
                }
                else if (!UEGlobal.GetHostPackSet().CheckPackRoom(5, 0, 0, false))
                {
                    tempDlg._tabView.SelectCell(2, true);
                }
                else
                {
                    int settedIndex = 0;
                    if (UEGlobal.GetConfig() != null)
                    {
                        settedIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGINVENTORY);
                    }
                    tempDlg._tabView.SelectCell(settedIndex, true);
                }
            }
        }
    }

    /// <summary>
    /// Shows at most one of three center buttons, in priority order: exp compensation, then buy
    /// back, then open server. Each later button requires that the earlier ones are hidden. None of
    /// them shows on a central server or in the chaos maze map.
    /// </summary>
    void CheckCenterBtns()
    {
        if (UEGlobal.GetExpCompensation() != null && ExpCompensationBtn != null)
        {
            // When the compensation manager is null, the compensation button keeps whatever
            // visibility it had. The buy-back and open-server checks below read that visibility.
            if (UEGlobal.IsServerCentral() || UEPlayerUtil.IsHostInChaosMazeMap())
            {
                ExpCompensationBtn.Show(false);
            }
            else
            {
                ExpCompensationBtn.Show(UEGlobal.GetExpCompensation().CanShowSmalExpBtn);
            }
        }
        if (BuyBackBtn != null)
        {
            BuyBackBtn.Show(!ExpCompensationBtn.IsShow() && UEGlobal.GetWelfareMan() != null
                && UEGlobal.GetWelfareMan().GetBuyBackActivity() != null
                && UEGlobal.GetWelfareMan().GetBuyBackActivity().HasCanShowAward()
                && !(UEGlobal.IsServerCentral())
                && !UEPlayerUtil.IsHostInChaosMazeMap());
        }
        if (OpenServerBtn != null)
        {
            // Besides the priority rule, the open-server button stays hidden once
            // hasClickOpenServerBtn is set, and it needs an open-server activity that still has a
            // showable award.
            OpenServerBtn.Show(!ExpCompensationBtn.IsShow() &&
               !BuyBackBtn.IsShow() &&
               (!UEGlobal.GetConfig().GameSet.hasClickOpenServerBtn) &&
               UEGlobal.GetWelfareMan() != null && UEGlobal.GetWelfareMan().GetOpenServerActivity() != null &&
               UEGlobal.GetWelfareMan().GetOpenServerActivity().HasCanShowAward() &&
               !(UEGlobal.IsServerCentral()) && !UEPlayerUtil.IsHostInChaosMazeMap());
        }
    }

    /// <summary>
    /// Updates the bag alarm in three states by pack room. With no room for 1 in every position, it
    /// plays the tween once and shows the alarm. With room for 1 but not for 5, it plays the tween
    /// again if it was played before and hides the alarm. With room for 5, it resets the tween if
    /// it was played and hides the alarm.
    /// </summary>
    void CheckBagBtn()
    {
        if (UEGlobal.GetHostPackSet() != null && BagBtn != null && _BagFullAlarm != null)
        {
            // CheckPackRoom(1, 1, 1, false) is tested before (5, 5, 5, false). A pack that cannot
            // hold 1 also cannot hold 5, so the order decides which state wins.
            if (!UEGlobal.GetHostPackSet().CheckPackRoom(1, 1, 1, false))
            {
                if (isFirstPlaybagTween)
                {
                    UEUITools.PlayTween(BagBtn.gameObject, bagGroupTweenId, true, false);
                    isFirstPlaybagTween = false;
                }
                _BagFullAlarm.SetActive(true);
            }
            else if (!UEGlobal.GetHostPackSet().CheckPackRoom(5, 5, 5, false))
            {
                if (!isFirstPlaybagTween)
                {
                    UEUITools.PlayTween(BagBtn.gameObject, bagGroupTweenId, true, false);
                    isFirstPlaybagTween = true;
                }
                _BagFullAlarm.SetActive(false);
            }
            else
            {
                if (!isFirstPlaybagTween)
                {
                    isFirstPlaybagTween = true;
                    UEUITools.ResetTween(BagBtn.gameObject, bagGroupTweenId, true, true);
                }
                _BagFullAlarm.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the chat dialog on the friend tab. The chat manager's CanOperateFriend(true) is
    /// checked first, and a false result returns with no notice from this method. The
    /// server-central and chaos maze checks follow, each with its own notice.
    /// </summary>
    void FriendBtnOnClick()
    {
        if (UEGlobal.GetChatMan() == null || !UEGlobal.GetChatMan().CanOperateFriend(true))
        {
            return;
        }
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgChatMain tempDlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false);
        if (tempDlg != null)
        {
            tempDlg.SelectFriendTab(true);
        }
    }

    /// <summary>
    /// Opens the chat dialog's mail list, after the same server-central and chaos maze checks as
    /// the friend button. The only silent exit is a missing chat manager.
    /// </summary>
    void MailBtnOnClick()
    {
        if (UEGlobal.GetChatMan() == null)
        {
            return;
        }
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        DlgChatMain tempDlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false);
        if (tempDlg != null)
        {
            tempDlg.ShowMailList();
        }
    }

    /// <summary>
    /// Opens the main menu unless the host is on a central server, in the chaos maze map, or in the
    /// dungeon template or world instance checked below, which give BLOOD_FORBID. The dungeon check
    /// is skipped when the dungeon or the current world is null.
    /// </summary>
    public void MainButtonsOnClick()
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (dungeon != null && curWorld != null)
        {
            if (dungeon.CurTemplID == 9681u || curWorld.InstanceID == 177)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BLOOD_FORBID"), DlgTipMan.MessageType.ERROR);
                return;
            }
        }
        UEGlobal.GetUIMan().OpenDialog<DlgMainMenu>(false);
    }

    /// <summary>
    /// Posts message 204 with zero parameters to the game run; it does nothing when no game run
    /// exists.
    /// </summary>
    public void TabButtonOnClick()
    {
        UEGameRun gameRun = UEGlobal.GetGameRun();
        if (gameRun != null)
        {
            gameRun.PostMessage(204, 0, 0, 0);
        }
    }


    /// <summary>
    /// NormalTick runs on every tick so the mount cover animation and speed-up tip timing stay
    /// smooth. Heavier state polling goes through SlowTick, which runs only when mSlowTickCounter
    /// fills.
    /// </summary>
    protected override void Tick()
    {

        base.Tick();

        NormalTick();

        if (mSlowTickCounter != null)
        {
            mSlowTickCounter.IncCounter();

            if (mSlowTickCounter.IsFull())
            {
                mSlowTickCounter.Reset();

                SlowTick();
            }
        }
    }

    /// <summary>
    /// Periodic refresh of the HUD state. OnShow also calls it directly, so everything it updates
    /// is current as soon as the panel appears.
    /// </summary>
    void SlowTick()
    {
        if (null != LocalInfo)
        {
            LocalInfo.UpdateInfo();
        }
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (curWorld != null)
        {
            UEInstance instConfig = UEGlobal.GetInsanceConf();
            InstanceInfo curInstanceInfo = instConfig == null ? null : instConfig.GetInstanceInfo(curWorld.InstanceID);
            if (_map != null && curInstanceInfo != null)
            {
                // In a home instance the map label names the owner. It shows a fixed string when
                // the host owns the house, otherwise HOME_MAP_OTHER formatted with the owner's
                // name, and it is rewritten on every slow tick.
                if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
                {
                    if (UEGlobal.GetHostPlayerID() == UEGlobal.GetHomelandMan().CurrentHouseOwnerId)
                    {
                        _map.text = UEGlobal.GetString("HOME_MAP_OWNER");
                    }
                    else
                    {
                        _map.text = String.Format(UEGlobal.GetString("HOME_MAP_OTHER"), UEGlobal.GetHomelandMan().CurrentHouseOwnerName);
                    }
                }
                else if (!_map.text.Equals(curInstanceInfo.Name))
                {
                    _map.text = curInstanceInfo.Name;
                }
                // Debug mode appends the instance ID. Because the label then differs from the
                // plain name, the line above resets it first on each slow tick. For example, a
                // name "Town" with InstID 12 settles at "TownmapId:12" instead of growing.
                if (UEGlobal.GetConfig().DebugSet.showID)
                {
                    _map.text += "mapId:" + curInstanceInfo.InstID;
                }

            }
        }

        CheckCenterBtns();
        CheckBagBtn();
        CheckInstanceTime();
        CheckTeamMatch();
        CheckBattleRecord();
        CheckPlayerTransformRecord();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // The release-hug button is shown while the host has any bind mode other than NONE. Show
        // is called only when visibility actually changes.
        if (ReleaseHug != null)
        {
            bool show = false;
            if (host != null && host.BindMode != UEPlayerDef.BIND_MODE.NONE)
            {
                show = true;
            }
            if (ReleaseHug.IsShow() != show)
            {
                ReleaseHug.Show(show);
            }
        }
        if (_IsAutoMovingObj != null)
        {
            if (host != null && host.IsAutoMoving())
            {
                _IsAutoMovingObj.Show();
            }
            else
            {
                _IsAutoMovingObj.Hide();
            }
        }
        CheckMonunt();
        CheckNewMsgFlag();
        // Each marriage node is active for exactly one marriage state, so at most one of the three
        // is visible at a time.
        if (host != null && EngagedNode != null)
        {
            EngagedNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT);
        }
        if (host != null && CancelEngagedNode != null)
        {
            CancelEngagedNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED);
        }
        if (host != null && DivorceNode != null)
        {
            DivorceNode.SetActive(host.MarriageState == UEPlayerDef.MARRIAGE_STATE.INDIVORCE);
        }

        UpdateTowerExpAddDisPlay();
    }

    /// <summary>
    /// Shows the mail button while there is any new mail and the friend button otherwise.
    /// ShowMailBtn makes the two buttons mutually exclusive.
    /// </summary>
    void CheckFriendAndMail()
    {
        if (UEGlobal.GetMailMan() != null && UEGlobal.GetMailMan().GetNewMailNum() > 0)
        {
            ShowMailBtn(true);
        }
        else
        {
            ShowMailBtn(false);
        }
    }
    void ShowMailBtn(bool isShow)
    {
        if (MailBtn != null)
        {
            MailBtn.Show(isShow);
        }
        if (FriendBtn != null)
        {
            FriendBtn.Show(!isShow);
        }
    }

    /// <summary>
    /// Full refresh on becoming visible. It returns right after the base call when there is no
    /// dungeon object, which leaves every HUD element as it was. It then runs the periodic checks
    /// at once instead of waiting for the slow tick.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        if (UEGlobal.GetDungeon() == null)
        {
            return;
        }

        DlgWelfareBtn btnDlg = GetDialog<DlgWelfareBtn>();
        if (btnDlg != null)
        {
            // The welfare button dialog is hidden in the chaos maze map. Elsewhere it is shown if
            // needed and asked to check for welfare to push.
            if (UEPlayerUtil.IsHostInChaosMazeMap())
            {
                btnDlg.Hide();
            }
            else
            {
                if (!btnDlg.IsShow())
                {
                    btnDlg.ActiveShow(false);
                }
                btnDlg.CheckPushWelfare();
            }
        }
        SlowTick();
        UpdateRobotSprite();
        CheckInstanceTime();
        CheckTeamMatch();
        CheckMonunt();
        CheckBattleRecord();
        CheckPlayerTransformRecord();
        CheckExpSpeedUp();
        DlgSkillSequence ss = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (ss != null)
        {
            ss.Hide();
        }

        DlgMainSkill mskill = GetDialog<DlgMainSkill>();
        if (mskill != null)
        {
            mskill.UpdateSkillBtnState(true);
        }

        DlgMainTask task = GetDialog<DlgMainTask>();
        if (null != task)
        {
            task.ResetPos();
        }

        UEGameRun gameRun = UEGlobal.GetGameRun();
        if (gameRun != null && gameRun.GameWorld != null)
        {
            UEInstance instConfig = UEGlobal.GetInsanceConf();
            InstanceInfo curInstanceInfo = instConfig == null ? null : instConfig.GetInstanceInfo(gameRun.GameWorld.InstanceID);
            if (_map != null && curInstanceInfo != null)
            {
                // The map label is set to the plain instance name of the game world here, without
                // the homeland or debug variants; SlowTick writes those on its next run.
                _map.text = curInstanceInfo.Name;
            }
            if (_line != null && curInstanceInfo != null)
            {
                // For public and team dungeons the line label shows the difficulty name from the
                // dungeon config: 1 NORMAL, 2 HARD, 3 HELL, 4 INFERNO, and 0 blank. Any other
                // value leaves the label unchanged.
                if (UEPlayerUtil.IsDungeonInstanceId(gameRun.GameWorld.InstanceID) && UEGlobal.GetDungeon() != null &&
                    (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PUBLIC || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TEAM))
                {
                    DYNAMIC_INSTANCE_CONFIG dic = UEDataUtil.GetDungeonConfig(UEGlobal.GetDungeon().CurTemplID);
                    if (dic != null)
                    {
                        if (dic.difficulty == 1)
                        {
                            _line.text = UEGlobal.GetString("NORMAL");
                        }
                        else if (dic.difficulty == 2)
                        {
                            _line.text = UEGlobal.GetString("HARD");
                        }
                        else if (dic.difficulty == 3)
                        {
                            _line.text = UEGlobal.GetString("HELL");
                        }
                        else if (dic.difficulty == 4)
                        {
                            _line.text = UEGlobal.GetString("INFERNO");
                        }
                        else if (dic.difficulty == 0)
                        {
                            _line.text = string.Empty;
                        }
                    }
                }
                else
                {
                    // Outside those dungeons the label is blank in a home instance and otherwise
                    // shows the current server line ID.
                    if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
                    {
                        _line.text = string.Empty;
                    }
                    else
                    {
                        if (UEGlobal.GetServerListMan() != null)
                        {
                            _line.text = UEGlobal.GetServerListMan().CurLineID.ToString();
                        }
                    }
                }
            }
        }

        // Newbie instance layout: it hides the top and side HUD groups and shows the newbie
        // top-left group. It closes the exp bar, hides buffs, chat, voice and the friend, bag and
        // mail buttons, and hides the HideInFirstObjs set.
        if (UEPlayerUtil.IsHostInNewbieInstance())
        {
            if (_TopRight != null)
            {
                _TopRight.SetActive(false);
            }

            if (_TopLeft != null)
            {
                _TopLeft.SetActive(false);
            }
            if (_DynamaicTopLeft != null)
            {
                _DynamaicTopLeft.SetActive(false);
            }
            if (_NewbieTopLeft != null)
            {
                _NewbieTopLeft.SetActive(true);
            }
            DlgExpProgress dlgExpBar = UEGlobal.GetUIMan().GetDialog<DlgExpProgress>();
            if (dlgExpBar != null)
            {
                dlgExpBar.Close();
            }
            // Skill buttons are hidden only while input is flagged never-move. The normal branch
            // always shows them again.
            if (UEGlobal.GetGameRun().InputHandler.NeverMove)
            {
                ShowSkillBtns(false);
            }
            DlgHostPlayerBuff hpb = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
            if (hpb != null)
            {
                hpb.Hide();
            }
            DlgElsePlayerBuff epb = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
            if (epb != null)
            {
                epb.Hide();
            }
            DlgChatOutputMini pm = UEGlobal.GetUIMan().GetDialog<DlgChatOutputMini>();
            if (pm != null)
            {
                pm.Hide();
            }
            DlgMainSendVoice dlgar = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
            if (dlgar != null)
            {
                dlgar.Hide();
            }
            if (null != FriendBtn)
            {
                FriendBtn.Hide();
            }
            if (null != BagBtn)
            {
                BagBtn.Hide();
            }
            if (null != MailBtn)
            {
                MailBtn.Hide();
            }
            DlgLocalInfo localInfo = UEGlobal.GetUIMan().GetDialog<DlgLocalInfo>();
            if (localInfo != null)
            {
                localInfo.Hide();
            }
            ShowObjsInFirst(false);
        }
        else
        {
            if (_TopRight != null)
            {
                _TopRight.SetActive(true);
            }
            if (_TopLeft != null)
            {
                _TopLeft.SetActive(true);
            }
            if (_DynamaicTopLeft != null)
            {
                _DynamaicTopLeft.SetActive(true);
            }
            if (_NewbieTopLeft != null)
            {
                _NewbieTopLeft.SetActive(false);
            }
            ShowSkillBtns(true);
            DlgHostPlayerBuff hpb = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
            if (hpb != null)
            {
                hpb.Show();
            }
            DlgElsePlayerBuff epb = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
            if (epb != null)
            {
                epb.Show();
            }
            DlgChatOutputMini pm = UEGlobal.GetUIMan().GetDialog<DlgChatOutputMini>();
            if (pm != null)
            {
                pm.Show();
            }
            DlgMainSendVoice dlgar = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
            if (dlgar != null)
            {
                dlgar.Show(UEDistrictConf.IsOpenYunvaVoice());
            }
            if (null != FriendBtn)
            {
                FriendBtn.Show();
            }
            if (null != MailBtn)
            {
                MailBtn.Show();
            }
            if (null != BagBtn)
            {
                BagBtn.Show();
            }
            DlgLocalInfo localInfo = UEGlobal.GetUIMan().GetDialog<DlgLocalInfo>();
            if (localInfo != null)
            {
                localInfo.Show();
            }
            // In the normal layout the exp bar is opened and not just shown, because the newbie
            // branch closes it.
            DlgExpProgress dlgExpBar = UEGlobal.GetUIMan().OpenDialog<DlgExpProgress>(false);
            if (dlgExpBar != null)
            {
                // Once = false is set before the label is shown inside the main HUD.
                dlgExpBar.Once = false;
                dlgExpBar.ShowLabelInMain(true);
            }
            ShowObjsInFirst(true);
        }
        DlgChatTip.HideTip();
        DlgMainSendVoice dlgMainSendVoice = GetDialog<DlgMainSendVoice>();
        if (null != dlgMainSendVoice)
        {
            dlgMainSendVoice.InitChanelUI();
        }
    }

    /// <summary>
    /// Sets every assigned HideInFirstObjs entry active or inactive together; a null array is
    /// ignored.
    /// </summary>
    void ShowObjsInFirst(bool isShow)
    {
        if (HideInFirstObjs != null)
        {
            for (int i = 0; i < HideInFirstObjs.Length; ++i)
            {
                if (HideInFirstObjs[i] != null)
                {
                    HideInFirstObjs[i].SetActive(isShow);
                }
            }
        }
    }

    public void ShowSkillBtns(bool isShow)
    {
        if (_DownRight != null)
        {
            _DownRight.SetActive(isShow);
        }
    }

    /// <summary>
    /// Decides whether the instance timer dialog shows. Newbie and task dungeons never show it. The
    /// timed types (PVP, 3v3 arena, battle, chaos war, tower, player transform, apocalypse maze)
    /// show it only while CountDownTime is above 0. Public, team and home house always show it. The
    /// chaos maze map forces it on regardless of these rules.
    /// </summary>
    public void CheckInstanceTime()
    {
        DlgInstanceTime instTime = GetDialog<DlgInstanceTime>();
        if (instTime == null)
        {
            return;
        }
        bool isShow = false;
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null)
        {
            if (UEGlobal.GetDungeon().GetDungeonType() != UEDungeon.DUNGEON_TYPE.NEWBIE &&
                UEGlobal.GetDungeon().GetDungeonType() != UEDungeon.DUNGEON_TYPE.TASK)
            {
                if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PVP ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TOWER ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE)
                {
                    if (UEGlobal.GetDungeon().CountDownTime > 0)
                    {
                        isShow = true;
                    }
                }
                else if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PUBLIC ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TEAM ||
                UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.HOME_HOUSE)
                {
                    isShow = true;
                }
            }
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            isShow = true;
        }

        // Show is called only on a real change, so repeated slow ticks do not re-show the dialog.
        if (instTime.IsShow() != isShow)
        {
            instTime.Show(isShow);
        }
    }

    /// <summary>
    /// Flips the camera between 2D and 3D modes by inverting the isGameCam2DMode config flag.
    /// UpdateViewLabel reads the same flag for its "2.5D"/"3D" text.
    /// </summary>
    void ChangeViewOnClick()
    {
        UEGameCamCtrl gameCamCtrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        if (gameCamCtrl != null)
        {
            gameCamCtrl.Set2DMode(!UEGlobal.GetGame().Config.GameSet.isGameCam2DMode);
        }
    }

    /// <summary>
    /// The battle record panel shows in battle dungeons, except when the current template equals
    /// the instance ID the battle manager returns for 9105.
    /// </summary>
    void CheckBattleRecord()
    {
        DlgBattleRecord battleRecord = GetDialog<DlgBattleRecord>();
        if (battleRecord == null)
        {
            return;
        }
        bool isShow = false;
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null && UEGlobal.GetBattleMan() != null)
        {
            if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE &&
                UEGlobal.GetDungeon().CurTemplID != UEGlobal.GetBattleMan().GetInstanceId(9105u))
            {
                isShow = true;
            }
        }
        if (battleRecord.IsShow() != isShow)
        {
            battleRecord.Show(isShow);
        }
    }
    /// <summary>
    /// The transform record panel shows only in player-transform dungeons, and only when the player
    /// transform manager exists.
    /// </summary>
    void CheckPlayerTransformRecord()
    {
        DlgPlayerTransformRecord transformRecord = GetDialog<DlgPlayerTransformRecord>();
        if (transformRecord == null)
        {
            return;
        }
        bool isShow = false;
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null && UEGlobal.GetPlayerTransformMan() != null)
        {
            if (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM)
            {
                isShow = true;
            }
        }
        if (transformRecord.IsShow() != isShow)
        {
            transformRecord.Show(isShow);
        }
    }

    public void UpdateViewLabel()
    {
        UEGameCamCtrl gameCamCtrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        if (gameCamCtrl != null)
        {
            if (_curViewLabel != null)
            {
                _curViewLabel.text = UEGlobal.GetGame().Config.GameSet.isGameCam2DMode ? "2.5D" : "3D";
            }
        }
    }

    /// <summary>
    /// Toggles the auto robot. Starting it must pass CanOpenRobot(true); if the host currently has
    /// a mount ID, the same RequestMount(0, mountID) call that MountBtnOnClick makes when mounted
    /// is sent first. Stopping skips both steps. The source is marked manual in both cases.
    /// </summary>
    void ChangeRobotState()
    {
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            bool run = !robot.IsRunning();
            if (run)
            {
                if(!robot.CanOpenRobot(true))
                {
                    return;
                }
                UEHostPlayer host = UEGlobal.GetHostPlayer();
                UEHostMount hostMount = UEGlobal.GetHostMount();
                if (host != null && hostMount != null && host.MountID > 0)
                {
                    hostMount.RequestMount(0, (int)host.MountID);
                }
            }
            robot.SetRun(run, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
    }


    /// <summary>
    /// Opens the map dialog unless the host is in a home instance, or the instance has no info or
    /// an empty mapPath, in which case a notice explains why. It returns silently when the world or
    /// the instance config is missing.
    /// </summary>
    void MapButtonOnClick()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UEInstance instConfig = UEGlobal.GetInsanceConf();
        if (world == null || instConfig == null)
        {
            return;
        }
        InstanceInfo instInfo = instConfig == null ? null : instConfig.GetInstanceInfo(world.InstanceID);
        UEHomeLandMan home = UEGlobal.GetHomelandMan();
        if (home != null && home.IsInHomeInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP_HOME"), DlgTipMan.MessageType.ERROR);
        }
        else if (instInfo == null || string.IsNullOrEmpty(instInfo.mapPath))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP"), DlgTipMan.MessageType.ERROR);
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgMap>(false);
        }
    }

    /// <summary>
    /// Asks the player to confirm before cancelling the bind.
    /// </summary>
    void ReleaseHugButtonOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.BindMode == UEPlayerDef.BIND_MODE.NONE)
        {
            return;
        }
        UEGlobal.PopupMsgBox(
            DlgMsgBox.MB_STYLE.OK_CANCEL,
            UEGlobal.GetString("HUG_CANCEL_NOTIFY"),
            string.Empty,
            delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
            {
                // Bind mode is checked again inside the callback because it may have changed while
                // the message box was open; the cancel command is sent only if the host is still
                // bound.
                if (whichBtn == DlgMsgBox.MB_BUTTON.OK &&
                 host != null && host.BindMode != UEPlayerDef.BIND_MODE.NONE)
                {
                    UEC2SCmd.CmdBindPlayerCancel();
                }
            });
    }

    /// <summary>
    /// Toggles riding. When the host has no mount ID and an active mount exists it requests with
    /// mode 1 and the active mount; when a mount ID is set it requests with mode 0 and that ID.
    /// Worlds that forbid riding, and the wedding parade state, are rejected with a notice.
    /// </summary>
    public void MountBtnOnClick()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null || host == null)
        {
            return;
        }

        UEWorld world = UEGlobal.GetCurWorld();
        InstanceInfo instInfo = null == world ? null : world.InstInfo;
        if (instInfo == null || world.InstInfo.ForbidRide)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ERR_DO_MOUNT_NOT_AVAILABLE"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (host.FSM.curState != null && host.FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_ERRO_PARADE"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (host.MountID == 0 && hostMount.ActiveMount > 0)
        {
            hostMount.RequestMount(1, (int)hostMount.ActiveMount);
        }
        else if (host.MountID > 0)
        {
            hostMount.RequestMount(0, (int)host.MountID);
        }
        // The cooldown cover starts full, whichever request branch ran, including none. NormalTick
        // then shrinks it as the 1000-period counter fills and hides it at the end. A new click
        // replaces the counter and restarts the cooldown.
        mMountCounter = new UECounter();
        mMountCounter.period = 1000;
        mMountCounter.Reset();
        if (MountBtnCover != null)
        {
            MountBtnCover.fillAmount = 1;
            MountBtnCover.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After confirmation it clears NeverMove before leaving the newbie dungeon. This undoes the
    /// input lock that OnShow uses to decide whether skill buttons are hidden.
    /// </summary>
    public void SkipStoryBtnOnClick()
    {
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("SKIP_NEWBIE_DUNGEON"), string.Empty,
        delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
        {
            if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
            {
                UEGlobal.GetGameRun().InputHandler.NeverMove = false;
                DlgInstanceResult.LeaveBtnOnClick();
            }
        }
        );
    }

    /// <summary>
    /// Chooses the pressed or released hang-up sprite from whether the robot is running; OnShow
    /// calls it.
    /// </summary>
    public void UpdateRobotSprite()
    {
        if (null == _robotSprite)
        {
            return;
        }

        if (UEGlobal.IsRobotRunning())
        {
            _robotSprite.spriteName = "main_hangup_btn_down";
        }
        else
        {
            _robotSprite.spriteName = "main_hangup_btn_up";
        }
    }

    /// <summary>
    /// Hides the skill sequence dialog if it is showing, and the exp progress dialog that OnShow
    /// opened for the normal layout.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        DlgSkillSequence ss = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (ss != null && ss.IsShow())
        {
            ss.Hide();
        }
        UEGlobal.GetUIMan().HideDialog<DlgExpProgress>();
    }

    /// <summary>
    /// Animates the mount cover while the counter is not full. Fill is (period - counter) / period;
    /// for example, period 1000 with counter 250 gives 0.75. A fill of 1 is never written here,
    /// which leaves the start value from MountBtnOnClick in place. When the counter fills, the
    /// cover is zeroed and hidden and the counter is released.
    /// </summary>
    void NormalTick()
    {
        if (MountBtnCover != null && mMountCounter != null)
        {
            if (!mMountCounter.IsFull())
            {
                mMountCounter.IncCounter(UEGlobal.GetTickTime());
                float fill = 1.0f * (mMountCounter.period - mMountCounter.counter) / mMountCounter.period;
                if (MountBtnCover.fillAmount != fill)
                {
                    if (fill < 1)
                    {
                        MountBtnCover.fillAmount = fill;
                    }
                }
            }
            else
            {
                MountBtnCover.fillAmount = 0;
                mMountCounter = null;
                MountBtnCover.gameObject.SetActive(false);
            }
        }
        if (ExpSpeedUpTip != null && mExpSpeedUpCounter != null)
        {
            // The speed-up tip is hidden while the counter is paused or once IncCounter reports
            // completion on this tick; otherwise it stays visible. The counter is advanced only
            // when not paused, because of the short-circuit.
            if (mExpSpeedUpCounter.pause || mExpSpeedUpCounter.IncCounter(UEGlobal.GetTickTime()))
            {
                ExpSpeedUpTip.SetActive(false);
            }
            else
            {
                ExpSpeedUpTip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The mount button shows when the host has usable mounts (can-mount plus time-active count
    /// above 0), is neither preparing to fight nor fighting, and the world allows riding. It also
    /// shows while the host rides a multi-seat mount with another player, so that rider can still
    /// dismount.
    /// </summary>
    void CheckMonunt()
    {
        if (MountBtn != null && UEGlobal.GetHostUser() != null && UEGlobal.GetHostUser().HostMount != null &&
            UEGlobal.GetHostPlayer() != null)
        {
            int numMount = UEGlobal.GetHostUser().HostMount.GetCanMountNum() + UEGlobal.GetHostUser().HostMount.GetTimeActiveNum();
            if (numMount > 0 && !UEGlobal.GetHostPlayer().PrepareFighting && !UEGlobal.GetHostPlayer().Fighting &&
                UEGlobal.GetCurWorld() != null && !UEGlobal.GetCurWorld().InstInfo.ForbidRide)
            {
                MountBtn.Show(true);
            }
            else if (UEGlobal.GetHostPlayer().isRidingMultiMountWithOther())
            {
                MountBtn.Show(true);
            }
            else
            {
                MountBtn.Show(false);
            }
        }
    }

    /// <summary>
    /// The team match button is shown while any team dungeon registration exists. Show is called
    /// only when the state actually changes.
    /// </summary>
    void CheckTeamMatch()
    {
        if (TeamMatchBtn == null)
        {
            return;
        }
        if (UEGlobal.isAnyTeamDungeonRegistered())
        {
            if (!TeamMatchBtn.IsShow())
            {
                TeamMatchBtn.Show(true);
            }
        }
        else
        {
            if (TeamMatchBtn.IsShow())
            {
                TeamMatchBtn.Show(false);
            }
        }
    }

    /// <summary>
    /// Sets the new-message flag from saved friend and temporary message counts, then the mail flag
    /// from the new mail count. The early return means the mail flag is updated only when
    /// NewMsgFlag is also assigned.
    /// </summary>
    void CheckNewMsgFlag()
    {
        if (NewMsgFlag == null)
        {
            return;
        }

        UEChatMan chatMan = UEGlobal.GetChatMan();
        if (chatMan != null && (chatMan.GetSavedFriendNewMsgNum() > 0 || chatMan.GetTempNewMsgNum() > 0))
        {
            NewMsgFlag.SetActive(true);
        }
        else
        {
            NewMsgFlag.SetActive(false);
        }

        if (NewMailFlag == null)
        {
            return;
        }

        if (UEGlobal.GetMailMan() != null && UEGlobal.GetMailMan().GetNewMailNum() > 0)
        {
            NewMailFlag.SetActive(true);
        }
        else
        {
            NewMailFlag.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the match dialog for the first manager, in this order, that has a MatchOkInfo: team
    /// dungeon, 3v3 arena, blood arena. If none has one, the waiting dialog opens.
    /// </summary>
    void TeamMatchOnClick()
    {
        if (UEGlobal.GetTeamDungeonMan() != null && UEGlobal.GetTeamDungeonMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
        }
        else if (UEGlobal.GetArenaMan() != null && UEGlobal.GetArenaMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Match>(false);
        }
        else if (UEGlobal.GetBloodArenaMan() != null && UEGlobal.GetBloodArenaMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgVision3V3Match>(false);
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTeamWaiting>(false);
        }
    }

    public void ShowChangeViewBtn(bool isShow)
    {
        if (_changeViewBtn != null)
        {
            _changeViewBtn.Show(isShow);
        }
    }

    /// <summary>
    /// The speed-up button is shown only while the host player exists and reports an active exp
    /// speed-up; OnShow calls it.
    /// </summary>
    public void CheckExpSpeedUp()
    {
        if (ExpSpeedUpBtn != null)
        {
            bool isShow = UEGlobal.GetHostPlayer() != null ? UEGlobal.GetHostPlayer().IsInExpSpeedUp() : false;
            ExpSpeedUpBtn.Show(isShow);
        }
    }

    /// <summary>
    /// A negative value hides the duel countdown. Non-negative values are handled only when they
    /// differ from the last one. The label appears at 30 seconds or less, and the tween plays once
    /// at exactly 30. For example, 45 is recorded but not shown, 30 shows the label and plays the
    /// tween, and 29 only updates the text.
    /// </summary>
    public void SetDuelLeftSec(int leftsec)
    {
        if (leftsec < 0)
        {
            if (LabPKLeftTime != null && LabPKLeftTime.gameObject.activeSelf)
            {
                LabPKLeftTime.gameObject.SetActive(false);
            }
        }
        else
        {
            if (mPKLeftSecRec != leftsec)
            {
                mPKLeftSecRec = leftsec;
                if (leftsec <= mPKLeftSecTweenTime)
                {
                    if (LabPKLeftTime != null)
                    {
                        LabPKLeftTime.gameObject.SetActive(true);
                        LabPKLeftTime.text = UIUtility.TimeToString(leftsec);
                    }

                    if (leftsec == mPKLeftSecTweenTime)
                    {
                        UEUITools.PlayTween(this, mPKLeftSecTweenID, true);
                    }
                }
            }
        }
    }

    void ScreenShotClick()
    {
        DlgSharePictures temp = UEGlobal.GetUIMan().OpenDialog<DlgSharePictures>(false);
        if (temp != null)
        {
            temp.CaptureMainCamera();
        }
    }

    /// <summary>
    /// Shows the tower exp bonus while the dungeon reports a positive percent. Without isForce, the
    /// label text is rebuilt only when the percent differs from mTowerExpAdd; for example, 20 then
    /// 20 formats once. A zero or negative percent, or no dungeon, clears and hides the label and
    /// resets the cache to -1.
    /// </summary>
    public void UpdateTowerExpAddDisPlay(bool isForce = false)
    {
        if (TowerExpAdd_Label == null)
        {
            return;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        int addPercent = 0;
        if (dungeon != null)
        {
            addPercent = dungeon.GetHundredTowerExpAdd();
            if (addPercent > 0)
            {
                // isForce rewrites the text and cache even when the percent is unchanged, so a
                // caller can resync the label after it was changed elsewhere.
                if (isForce)
                {
                    TowerExpAdd_Label.text = string.Format(UEGlobal.GetString("TOWER_EXP_ADD"), addPercent);
                    if (TowerExpAdd_Label.gameObject != null && !TowerExpAdd_Label.gameObject.activeSelf)
                    {
                        TowerExpAdd_Label.gameObject.SetActive(true);
                    }
                    mTowerExpAdd = addPercent;
                }
                else if (mTowerExpAdd != addPercent)
                {
                    TowerExpAdd_Label.text = string.Format(UEGlobal.GetString("TOWER_EXP_ADD"), addPercent);
                    if (TowerExpAdd_Label.gameObject != null && !TowerExpAdd_Label.gameObject.activeSelf)
                    {
                        TowerExpAdd_Label.gameObject.SetActive(true);
                    }
                    mTowerExpAdd = addPercent;
                }
            }
            else
            {
                TowerExpAdd_Label.text = null;
                if (TowerExpAdd_Label.gameObject != null && TowerExpAdd_Label.gameObject.activeSelf)
                {
                    TowerExpAdd_Label.gameObject.SetActive(false);
                }
                mTowerExpAdd = -1;
            }
        }
        else
        {
            TowerExpAdd_Label.text = null;
            if (TowerExpAdd_Label.gameObject != null && TowerExpAdd_Label.gameObject.activeSelf)
            {
                TowerExpAdd_Label.gameObject.SetActive(false);
            }
            mTowerExpAdd = -1;
        }
    }
}
