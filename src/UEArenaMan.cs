/*
 * Runs the client side of the team arena activity on top of the shared team-platform manager.
 * Registration is kept as at most one record in RegisterInfoList: RegisterRe replaces the list
 * with a single entry, and the lookup, contain, state and remove overrides all ignore the tid they
 * are given and act on that one record. RegisterRe builds its record itself. The other
 * server-reply overrides pass to the base handler, patching a zero tid first on cancel, and then
 * refresh or close the arena dialogs. The schedule helpers test the arena config's weekly windows
 * against server local time to tell whether the arena is open, whether it has ended, and when it
 * next opens.
 */
using UnityEngine;
using LANRAREL;

// 竞技场活动管理器(原3V3)
public class UEArenaMan : UETeamPlatformBaseMan
{
    public const int MAX_WIN_NUM	= 5;	// 最大胜利场数
    public const int MAX_FAIL_NUM	= 3;	// 最大失败场数
    public const int ARENA3V3_INSTANCEID = 4301;	// 3V3竞技场
    public const int MaxMemberNum = 3;	// 队伍最大人数

    public int WeekFailNum = 0;
    public int WeekWinNum = 0;
    public int TodayFailNum = 0;
    public int TodayWinNum = 0;
    public int MyRank = 0;				// 我的排名
    /// <summary>
    /// Holds the raw integer given to SetArenaStatus, cast to the enum with no range check.
    /// </summary>
    public TICKET_STATUS ArenaTicketStatus;
    public int ResetTimes = 0;			// 已重置次数

    // 门票类型
    public enum TICKET_TYPE
    {
        MONEY			= 1,			// 银币
        CASH			= 2,			// 元宝
        MONEY_ITEM		= 3,			// 银币道具
        CASH_ITEM		= 4,			// 元宝道具
    };

    // 获取门票状态
    public enum TICKET_STATUS
    {
        TICKET_STATUS_NULL = 0,
        TICKET_STATUS_MONEY = 1,
        TICKET_STATUS_CASH = 2,
    };

    public UEArenaMan() : base(PlatformType.ARENA_INSTANCE) { }

    // 匹配前的确认
    public override bool CheckCanRegister(uint instanceid)
    {
        // The leader and size checks run only when the host is in a team, so a solo host goes
        // straight to the location and dungeon checks.
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null && hostPlayer.Team != null)
        {
            if (hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_ONLY_LEADER_REGISTER"), DlgTipMan.MessageType.ERROR);
                return false;
            }
            
            // With MaxMemberNum at 3, a four-member team is refused and a team of three or fewer
            // passes.
            if (hostPlayer.Team.memberList.Count > MaxMemberNum)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_TOOMUCH_MEMBER"), MaxMemberNum), DlgTipMan.MessageType.ERROR);
                return false;
            }
        }

        // The checks run in order and stop at the first failure, which shows its own notice and
        // returns false.
        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_REGIST_ERRO_INDUNGEON"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_ARENA_REGIST_ERRO_INDUNGEON"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        // A null dungeon does not block registration here, while a dungeon that reports any result
        // other than SUCCESS does.
        if (dungeon != null && DungeonResult.SUCCESS != dungeon.CheckRegister(instanceid, true, true))
        {
            return false;
        }

        return true;
    }

    // 匹配请求的回应
    public override void RegisterRe(PlatformRegister_Re p)
    {
        // Clearing first keeps the single-record rule. The record always takes the fixed arena
        // instance id rather than the reply's tid, its start time is the current time and its pool
        // id comes from the reply.
        RegisterInfoList.Clear();
        RegisterInfo instanceInfo = new RegisterInfo();
        instanceInfo.instanceId = ARENA3V3_INSTANCEID;
        instanceInfo.BeginTime = UETimeUtil.GetTime();
        instanceInfo.type = ClientPlatformType.ARENA_INSTANCE;
        instanceInfo.state = TeamPlatform_STATE.Registered;
        instanceInfo.PoolId = p.pool_id;
        RegisterInfoList.Add(instanceInfo);

        // 调整界面
        DlgArena3V3 dlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dlg != null)
        {
            dlg.RefreshRegisterState();
        }
    }

    // 取消报名的回应
    public override void RegisterCancelRe(PlatformCancel_Re re)
    {
        // A cancel reply with tid 0 is given the stored record's instance id, so the base handler
        // receives that id instead of 0.
        if (re.tid == 0 && RegisterInfoList.Count > 0)
        {
            re.tid = (int)RegisterInfoList[0].instanceId;
        }
        base.RegisterCancelRe(re);

        DlgArena3V3 dlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dlg != null)
        {
            dlg.RefreshRegisterState();
        }

        DlgArena3V3Match dlgMatch = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (dlgMatch != null)
        {
            dlgMatch.Close();
        }
    }

    public override void MatchOKRe(PlatformTeamInvite teamInvite)
    {
        base.MatchOKRe(teamInvite);

        // Opens the match dialog after the base handler has processed the invite.
        DlgArena3V3Match matchDlg = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Match>(false);
    }

    // 队员状态消息的回应
    public override void MemberStatusRe(PlatformTeamInviteStatusNotify notify)
    {
        base.MemberStatusRe(notify);

        DlgArena3V3Match dlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (dlg != null)
        {
            dlg.UpdataReadyInfo();
        }
    }

    // 队员拒绝匹配
    public override void MemberRejectRe(PlatformTeamInviteRejectNotify notify)
    {
        base.MemberRejectRe(notify);

        // Shown after the base handler, for any member who rejects.
        UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_MEMBER_CANCEL"), DlgTipMan.MessageType.ERROR);
    }

    // 主角队伍取消副本
    protected override void DungeonCancel(uint tid, bool isRegist)
    {
        base.DungeonCancel(tid, isRegist);
        // After the base cancel, the match dialog closes and the arena and team-waiting dialogs
        // are refreshed to show the new state.
        DlgArena3V3Match dlgMatch = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (dlgMatch != null)
        {
            dlgMatch.Close();
        }
        DlgArena3V3 dlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dlg != null)
        {
            dlg.RefreshRegisterState();
        }
        DlgTeamWaiting waitDlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (waitDlg != null)
        {
            waitDlg.UpdateTeamInfo();
        }
    }

    // 清除队伍匹配信息
    public override void ClearAllInfo()
    {
        base.ClearAllInfo();
        
        // Closes all three arena dialogs after the base clears its data.
        UEGlobal.GetUIMan().CloseDialog<DlgArena3V3Match>();
        UEGlobal.GetUIMan().CloseDialog<DlgArena3V3>();
        UEGlobal.GetUIMan().CloseDialog<DlgArenaMain>();
    }

    public override void ReceiveError(LANRAREL.PlatformRegister_Re p)
    {
        base.ReceiveError(p);
        
        // ERR_PLATFORM_FAIL_MAX gets a plain notice. The three team errors name the member in
        // p.err_role. ERR_PLATFORM_SYS_TIME and every other code fall through to the generic
        // network-error notice.
        switch( p.retcode)
        {
            case  (int)LANRAREL.NET_ERROR.ERR_PLATFORM_FAIL_MAX:
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_MAX_FAILED"), DlgTipMan.MessageType.ERROR );
                break;
            case  (int)LANRAREL.NET_ERROR.ERR_PLATFORM_TEAM_REGISTER_TICKET:
                {
                    // 队伍报名, 玩家对象不足
                    string name = UEGlobal.GetPlayerName(p.err_role, false);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_LESS_TICKET"), name), DlgTipMan.MessageType.ERROR );

                    break;
                }
            
            case  (int)LANRAREL.NET_ERROR.ERR_PLATFORM_TEAM_ALREADY_FAIL_MAX:
                {
                    // 队伍报名, 玩家已经输了3场 拒绝报名
                    string name = UEGlobal.GetPlayerName(p.err_role, false);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_FAILED"), name), DlgTipMan.MessageType.ERROR);

                }break;
            case  (int)LANRAREL.NET_ERROR.ERR_PLATFORM_TEAM_ROLE_OFFLINE:
                {
                    // 队伍报名, 玩家已经离线
                    string name = UEGlobal.GetPlayerName(p.err_role, false);
                    // Here the name is prepended to the string rather than formatted into it.
                    UEGlobal.ShowNotify(name+UEGlobal.GetString("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR );

                }break;
            case  (int)LANRAREL.NET_ERROR.ERR_PLATFORM_SYS_TIME:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
                break;

            default:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
                break;
        }
    }

    protected override void RemoveRegisterInstace(uint tid)
    {
        // Ignores tid and clears the whole list, because only one registration is held.
        RegisterInfoList.Clear();
    }

    protected override RegisterInfo GetRegisterInfo(uint tid)
    {
        if (RegisterInfoList.Count > 0) 
        {
            // Returns the single record whatever tid is asked for.
            return RegisterInfoList[0];
        } 
        return null;
    }

    // 判断是否报名
    public override bool RegisterContain(uint tid)
    {
        // True whenever any record exists, regardless of tid.
        if(RegisterInfoList.Count >0 )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // 获取报名状态
    public TeamPlatform_STATE GetArenaState()
    {
        // An empty list reads as UnRegister. Otherwise the single record's state is returned.
        if (RegisterInfoList.Count == 0)
        {
            return TeamPlatform_STATE.UnRegister;
        }
        return RegisterInfoList[0].state;
    }

    public void SetArenaStatus(int state)
    {
        ArenaTicketStatus = (TICKET_STATUS)state;
    }

    // 获取图标字段
    public string GetAwardIconSpName(int id)
    {
        // Money and Cash ids map to fixed sprite names. Any other positive id builds a one-count
        // item only to read its icon name. Zero or a negative id gives an empty string.
        if (id == (int)UEIvtrItem.ItemSpec.Money)
        {
            return "Gold";
        }
        else if (id == (int)UEIvtrItem.ItemSpec.Cash)
        {
            return "Item_Diamond_Blue";
        }
        else if (id > 0)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem((uint)id, 0, 1, null);
            return item.GetIconName();
        }

        return string.Empty;
    }

    // 竞技场是否开启
    public bool ArenaTimeOpen(bool showNotify = true)
    {
        // Returns false with no notice when the config or game is missing. Otherwise the arena is
        // open when any window's start has passed and its end has not.
        ARENA_CONFIG arenaConfig = UEDataUtil.GetArenaConfig();
        if (arenaConfig == null) {
            return false;
        }

        if (UEGlobal.GetGame() == null) {
            return false;
        }

        System.DateTime servTime = UEGlobal.GetGame().GetServLocalTime();

        // 获取open_time 配置
        for (int i = 0; i < arenaConfig.openTimes.Length; i++) {
            WEEKDAY_TIME start = arenaConfig.openTimes[i].start;
            WEEKDAY_TIME end = arenaConfig.openTimes[i].end;
            if (start.TimeIsOver(servTime) && !end.TimeIsOver(servTime)) {
                return true;
            }
        }

        // The notice is shown only after no window matched.
        if (showNotify) {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_TIME_OUT"), DlgTipMan.MessageType.ERROR);
        }

        return false;
    }

    // 竞技场是否结束
    public bool isAreanEnd(System.DateTime date)
    {
        // Missing config or game reads as not ended.
        ARENA_CONFIG arenaConfig = UEDataUtil.GetArenaConfig();
        if (arenaConfig == null) {
            return false;
        }

        if (UEGlobal.GetGame() == null) {
            return false;
        }
        // Ended only when every window's end has passed. One future end returns false, and an
        // empty openTimes array returns true.
        for (int i = 0; i < arenaConfig.openTimes.Length; i++) {
            WEEKDAY_TIME end = arenaConfig.openTimes[i].end;
            if (!end.TimeIsOver(date)) {
                return false;
            }
        }
        return true;
    }

    // 获取下一次开启时间
    public System.DateTime GetNextOpenTime()
    {
        // bInit records whether any candidate has been stored. If no start is valid, the result is
        // default(DateTime).
        bool bInit = false;
        System.DateTime dateRes = new System.DateTime();

        ARENA_CONFIG arenaConfig = UEDataUtil.GetArenaConfig();
        if(arenaConfig != null){
            System.DateTime serverTime = UEGlobal.GetGame().GetServLocalTime();
            
            for(int i = 0; i < arenaConfig.openTimes.Length; i++)
            {
                WEEKDAY_TIME start = arenaConfig.openTimes[i].start;
                if (start.IsValid()){
                    // Each candidate starts as today's date at the window's start hour, minute and
                    // second.
                    System.DateTime curOpenTime = new System.DateTime(serverTime.Year, serverTime.Month, serverTime.Day, start.hour, start.minute, start.second);
                    if (-1 != start.weekday) 
                    {
                        // DayOfWeek gives Sunday as 0. Mapping it to 7 puts today on the 1 to 7
                        // scale that start.weekday is compared against, and a weekday of -1 skips
                        // this shift. Example: today Friday (5) and start weekday 2 gives offset
                        // -3, and adding 7 moves it 4 days ahead.
                        int todayWeekDay = (int)serverTime.DayOfWeek;
                        if (0 == todayWeekDay) todayWeekDay = 7;
                        
                        int dayOffset = start.weekday - todayWeekDay;
                        if (0 > dayOffset){
                            dayOffset = dayOffset + 7;
                        }
                        curOpenTime = curOpenTime.AddDays(dayOffset);
                    }

                    // A time already passed today moves a week on, or one day on for a daily
                    // start.
                    if (curOpenTime < serverTime){
                        curOpenTime = curOpenTime.AddDays(-1 == start.weekday ? 1 : 7);
                    }

                    // Keeps the earliest candidate across all windows.
                    if (!bInit || dateRes > curOpenTime){
                        dateRes = curOpenTime;
                        bInit = true;
                    }
               }
             }
        }

        return dateRes;
    }
}
