/*
 * Turns server messages about dungeons, arenas, battlefields, camp wars, the blood arena, the
 * tower, player-transform instances and the maze into client state and UI changes.
 * RegistGSCmdDungeon binds each handler to a protocol number on a UEGSCmdHandler, so none of them
 * runs until that method has been called with a handler. Each handler casts the generic UEGSCmd to
 * its own message type with `as`. It then pushes the fields into managers reached through
 * UEGlobal, and opens, refreshes or closes dialogs. Those managers and dialogs hold all the shared
 * state, and several handlers update a manager before refreshing the dialog that reads from it.
 * Every handler returns 0 except On_GSCmd_INSTANCE_GRADE, which can return 2 early.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UEngine;

/// <summary>
/// Holds only static members and no fields, so any state a handler reads or changes lives in
/// objects reached through UEGlobal or UIManager.Instance.
/// </summary>
public class UEGSCmdDungeon
{
    /// <summary>
    /// Handles the server's answer to an instance-create request. A result of 0 closes the arena
    /// main dialog. The daily and weekly limit codes show a tip naming either the host or the
    /// member who hit the limit. The premise code is passed to the team-dungeon manager, and any
    /// other code goes to the generic network-error notice.
    /// </summary>
    public static int On_GSCmd_INSTANCE_CREATE_RESULT(UEGSCmd gsCmd)
    {
        // `as` yields null when the command is not this message type, and the whole body is then
        // skipped.
        UEGSS2CInstanceCreateResult gsCmdMsg
            = gsCmd as UEGSS2CInstanceCreateResult;
        if (null != gsCmdMsg)
        {
            // Zero is the success code, and the only success work done here is closing
            // DlgArenaMain if it exists.
            if (0 == gsCmdMsg.result)
            {
                DlgArenaMain dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaMain>();
                if (dlg != null)
                    dlg.Close();


            }
            else if ((int)LANRAREL.GS_ERROR.ERR_CREATE_SELF_DAY_TIME_LIMIT == gsCmdMsg.result)
            {
                // The message's `who` is compared with the host's ID. The host gets a message with
                // no arguments, while another member gets one formatted with that member's name
                // from GetPlayerName.
                long roleID = UEGlobal.GetHostPlayerID();
                string allTip = string.Empty;
                if (gsCmdMsg.who == roleID)
                    allTip = string.Format(
                        UEGlobal.GetString("DUNGEON_SELF_DAY_TIMES_LIMIT"));
                else
                    allTip = string.Format(
                        UEGlobal.GetString("DUNGEON_MEMBER_DAY_TIMES_LIMIT"),
                        UEGlobal.GetPlayerName(gsCmdMsg.who));

                // Both limit tips go out as ERROR-type notifications with false as the third
                // argument.
                UEGlobal.ShowNotify(allTip,
                    DlgTipMan.MessageType.ERROR, false);
            }
            else if ((int)LANRAREL.GS_ERROR.ERR_CREATE_SELF_WEEK_TIME_LIMIT == gsCmdMsg.result)
            {
                // Same split between the host and another member as the daily case, but it uses
                // the weekly text keys.
                long roleID = UEGlobal.GetHostPlayerID();
                string allTip = string.Empty;
                if (gsCmdMsg.who == roleID)
                    allTip = string.Format(
                        UEGlobal.GetString("DUNGEON_SELF_WEEK_TIMES_LIMIT"));
                else
                    allTip = string.Format(
                        UEGlobal.GetString("DUNGEON_MEMBER_WEEK_TIMES_LIMIT"),
                        UEGlobal.GetPlayerName(gsCmdMsg.who));

                UEGlobal.ShowNotify(allTip,
                    DlgTipMan.MessageType.ERROR, false);
            }
            else if ((int)LANRAREL.GS_ERROR.ERR_CREATE_INSTANCE_PREMISE_NOT_ENOUGH == gsCmdMsg.result)
            {
                // The team-dungeon manager receives the template id (`tid`) and the member (`who`)
                // and builds its own response; with no manager the error is dropped silently.
                UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
                if (null != man)
                {
                    man.PremiseNotEnough(gsCmdMsg.tid, gsCmdMsg.who);
                }
            }
            else
            {
                // Any other non-zero code is cast directly to NET_ERROR and shown by
                // NotifyNetError, so its numeric value must match that enum.
                UEGlobal.NotifyNetError((LANRAREL.NET_ERROR)gsCmdMsg.result);
            }
        }

        return 0;
    }

    public static int On_GSCmd_INSTANCE_CREATE_ASK(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceCreateAsk gsCmdMsg
            = gsCmd as UEGSS2CInstanceCreateAsk;

        return 0;
    }

    public static int On_GSCmd_INSTANCE_CREATE_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceCreateNotify gsCmdMsg
            = gsCmd as UEGSS2CInstanceCreateNotify;

        return 0;
    }

    public static int On_GSCmd_INSTANCE_ENTER_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceEnterResult gsCmdMsg
            = gsCmd as UEGSS2CInstanceEnterResult;

        return 0;
    }

    /// <summary>
    /// Acts only when the leave countdown has reached zero or below. A positive countdown is
    /// ignored entirely by this handler.
    /// </summary>
    public static int On_GSCmd_INSTANCE_LEAVE_TIME_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceLeaveTimeNotify gsCmdMsg
            = gsCmd as UEGSS2CInstanceLeaveTimeNotify;
        if (null != gsCmdMsg)
        {
            if (gsCmdMsg.countdown_time <= 0)
            {
                // With no current dungeon nothing is reported and EndDungeon is not called.
                if (UEGlobal.GetDungeon() != null)
                {
                    // Only reason codes 0, 1 and 4 report a play-end event. The event is built
                    // before EndDungeon so that CurTemplID is read from the dungeon while it is
                    // still the active one.
                    if (gsCmdMsg.reason == 4 || gsCmdMsg.reason == 0 ||
                        gsCmdMsg.reason == 1)
                        UEGrowthyMan.SendGrowthyPlayEndEvent(new UEPlayEndParam()
                        {
                            ULV = UEGlobal.GetHostPlayerLevel().ToString(),
                            PlayedStage = UEGlobal.GetDungeon().CurTemplID.ToString(),
                            LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString(),
                            Mod = GROWTHY_PLAYEND_GMOD.EVENT
                        });
                    // Runs for every reason code once the countdown is at or below zero, whether
                    // or not the event above was sent.
                    UEGlobal.GetDungeon().EndDungeon();
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_INSTANCE_AWARD(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceAward gsCmdMsg
            = gsCmd as UEGSS2CInstanceAward;

        return 0;
    }

    public static int On_GSCmd_INSTANCE_ENTER_FIRSTTIME(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceEnterFirstTime gsCmdMsg
            = gsCmd as UEGSS2CInstanceEnterFirstTime;

        return 0;
    }

    public static int On_GSCmd_PLAYER_INSTANCE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInstanceInfo gsCmdMsg
            = gsCmd as UEGSS2CPlayerInstanceInfo;

        return 0;
    }

    /// <summary>
    /// Settles a finished instance. It stops the robot, may defer while a cutscene camera runs,
    /// then loads the instance config and reports a stat event. After that it runs either the
    /// failure path (grade 0) or the success path, which shows results, sends SDK events and
    /// updates tower, maze and counter state.
    /// </summary>
    public static int On_GSCmd_INSTANCE_GRADE(UEGSCmd gsCmd)
    {
        // The robot is stopped before the cutscene check, so it is halted even on the call that
        // returns 2.
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
        // GetGameRun() is dereferenced here without a check, so a game-run object must exist when
        // this message arrives.
        UECamCtrlMan camman = UEGlobal.GetGameRun().CamCtrlMan;
        if (camman != null)
        {
            if (camman.GetCurCtrlAsAnim() != null)
            {
                // Returns before the message is cast or read, so on this call no tween, dialog,
                // counter or event work happens.
                return 2;
                //播放过场中，副本结算，开始动画播放结束（过场拉远镜头）再结算
            }
        }

        // Cast after the early return, since the cutscene path never needs the message.
        UEGSS2CInstanceGrade gsCmdMsg
            = gsCmd as UEGSS2CInstanceGrade;

        DATA_TYPE retType = DATA_TYPE.DT_INVALID;
        // The config is looked up by the message's inst_id in the config ID space. If the data
        // manager is missing, or no config exists, the handler returns 0 at the next step with
        // only the robot stop done.
        DYNAMIC_INSTANCE_CONFIG instanceConfig = UEGlobal.
            GetDataMan() == null ? null : (DYNAMIC_INSTANCE_CONFIG)
            UEGlobal.GetDataMan().GetData(gsCmdMsg.inst_id, ID_SPACE.ID_SPACE_CONFIG,
            out retType);
        if (null == instanceConfig)
            return 0;

        //icu fight power here
        bool isIdFind = false;
        // Sets isIdFind when the instance id equals the sp_id or mp_id of any entry in the nested
        // dungeon list. The loop does not break on a match, and null entries are skipped.
        List<List<UIDataDungeon>> dungeonData
            = UIDataUtil.GetLstDungeons();
        for (int i = 0; i < dungeonData.Count; i++)
        {
            for (int j = 0; j < dungeonData[i].Count; j++)
            {
                UIDataDungeon _TimeDungeonData = dungeonData[i][j];
                if (_TimeDungeonData != null)
                {
                    if (instanceConfig.id_instance == _TimeDungeonData.sp_id
                        || instanceConfig.id_instance == _TimeDungeonData.mp_id)
                    {
                        isIdFind = true;
                    }
                }
            }
        }
        // Fetched once and used by both branches. It may be null, in which case the pass tweens
        // and ShowResult are skipped.
        DlgInstanceTime dlgInstanceTime = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();

        // The stat event is sent before branching, so it goes out for failed and successful grades
        // alike.
        UEGrowthyMan.SendSingleDungeonEvent(gsCmdMsg, instanceConfig);
        // Grade 0 is handled as a failure. Below it, false is passed to the arena and maze result
        // views and the "fail..." line is logged.
        if (0 == gsCmdMsg.grade)
        {
            if (dlgInstanceTime != null)
            {
                // On failure tween 2 is stopped, and tween 1 is reset and replayed. The success
                // branch uses tween 0 instead, so the index picks which animation plays.
                dlgInstanceTime._passTween[2].StopAll();
                dlgInstanceTime._passTween[1].ResetTween(true);//tween里有开场动画
                dlgInstanceTime._passTween[1].Play(true);
            }
            // Points the fight-power manager at its DUNGEON open type only for instances found in
            // the dungeon list above.
            if (isIdFind)
            {
                if (UEGlobal.GetFightPowerMan() != null)
                    UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.DUNGEON);
            }
            // A failed tower run shows the arena result dialog in its lost state for TOWER. A
            // failed maze run tells the maze manager to show a lost result for this instance id.
            if (instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.TOWER)
            {
                DlgArenaResult arenaResult = UEGlobal.GetUIMan().OpenDialog<DlgArenaResult>();
                if (arenaResult != null)
                    arenaResult.Init(false, UEDungeon.DUNGEON_TYPE.TOWER);
            }
            else if (instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.MAZE)
            {
                UEHostApocalypseMaze apocalypseMaze = UEGlobal.GetApocalypseMazeMan();
                if (apocalypseMaze != null)
                    apocalypseMaze.ShowMazeResult(false, (int)gsCmdMsg.inst_id);
            }

            // Logged for every failed grade, regardless of instance type.
            BelraVex.UELogMan.LogError("fail...",BelraVex.LoggerFile.LF_DEFAULT);
        }
        else
        {
            // The end-of-dungeon UI effect is precached before the pass tween and result display
            // below.
            UEPreCacheMan.PreCacheInGame(
                GAME_PRECACHE_DEFINE.DUNGEON_END_UI_EFFECT_ID);

            if (dlgInstanceTime != null)
            {
                dlgInstanceTime._passTween[0].ResetTween(true);
                dlgInstanceTime._passTween[0].Play(true);
                dlgInstanceTime.ShowResult();
            }
         
            if (instanceConfig != null)
            {
                // The victory and result dialogs open only for SINGLE and PLAYERTRANSFORM
                // instances whose first two evaluation entries both have non-zero parameters. This
                // reads eva_entry[0] and [1], so the config must carry at least two entries.
                if (instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.SINGLE ||
                    instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.PLAYERTRANSFORM)
                {
                    if (instanceConfig.eva_entry[0].eva_param != 0 &&
                        instanceConfig.eva_entry[1].eva_param != 0)
                    {
                        // SDK events are sent only on the first three-star clear. Each event name
                        // is tied to one pair of instance ids listed here, and any other id sends
                        // nothing.
                        if(gsCmdMsg.is_first_3star == 1)
                        {
                            if (gsCmdMsg.inst_id == 1011u || gsCmdMsg.inst_id == 4147u)
                            {
                                SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon1");
                            }
                            else if (gsCmdMsg.inst_id == 805u || gsCmdMsg.inst_id == 4138u)
                            {
                                SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon2");
                            }
                            else if (gsCmdMsg.inst_id == 63u || gsCmdMsg.inst_id == 4141u)
                            {
                                SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon3");
                            }
                        }

                        // DlgDungeonVictory opens before DlgInstanceResult. The result dialog then
                        // receives the whole grade message through SetInfo.
                        UEGlobal.GetUIMan().OpenDialog<DlgDungeonVictory>();
                        DlgInstanceResult instanceResultDlg
                            = UEGlobal.GetUIMan().OpenDialog<DlgInstanceResult>();
                        if (null != instanceResultDlg)
                        {
                            instanceResultDlg.SetInfo(gsCmdMsg);
                        }
                        // A success below THREE_STAR also points fight power at DUNGEON, but only
                        // for instances found in the dungeon list.
                        if (gsCmdMsg.grade < (int)UEDungeon.DUNGEON_GRADE.THREE_STAR)
                        {
                            if (isIdFind)
                            {
                                if (UEGlobal.GetFightPowerMan() != null)
                                    UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.DUNGEON);
                            }
                        }
                    }
                }
            }
            //Tower Property
            if (instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.TOWER && gsCmdMsg.grade > 0)
            {
                UEDungeon _Dungeon = UEGlobal.GetDungeon();
                if (_Dungeon != null)
                {
                    _Dungeon.SaveTowerHostRecord(gsCmdMsg.used_time, gsCmdMsg);
                    _Dungeon.SetShowTowerResult();
                }
            }
            // A maze run with a positive grade shows the maze result as won for this instance id.
            if (instanceConfig.type == (int)UEDungeon.DUNGEON_TYPE.MAZE && gsCmdMsg.grade > 0)
            {
                UEHostApocalypseMaze apocalypseMaze = UEGlobal.GetApocalypseMazeMan();
                if (apocalypseMaze != null)
                    apocalypseMaze.ShowMazeResult(true, (int)gsCmdMsg.inst_id);
            }
            // Every non-zero grade updates the dungeon's counter info for this instance id with
            // true, after the type-specific work above.
            if (null != UEGlobal.GetDungeon())
            {
                UEGlobal.GetDungeon().SetCounterInfo(
                    true, gsCmdMsg.inst_id);
            }
        }
        return 0;
    }

    /// <summary>
    /// Hands the whole grades message to the dungeon's star map. The result of the cast is passed
    /// on without a null check.
    /// </summary>
    public static int On_GSCmd_PLAYER_INSTANCE_GRADES_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInstanceGradesData gsCmdMsg
            = gsCmd as UEGSS2CPlayerInstanceGradesData;
        if (null != UEGlobal.GetDungeon())
        {
            UEGlobal.GetDungeon().SetInstanceStarMap(gsCmdMsg);
        }

        return 0;
    }

    /// <summary>
    /// Forwards the times message to the dungeon only when one exists; otherwise the data is
    /// dropped.
    /// </summary>
    public static int On_GSCmd_PLAYER_INSTANCE_TIMES_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInstanceTimesData gsCmdMsg
            = gsCmd as UEGSS2CPlayerInstanceTimesData;
        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        if (_Dungeon != null)
            _Dungeon.OnDataReceived(gsCmdMsg);

        return 0;
    }

    /// <summary>
    /// Sends a sweep result to the currently selected cell of the dungeon dialog, but only while
    /// that dialog's GameObject is active. It then reports a play-end event for the sweep whether
    /// or not the dialog was shown.
    /// </summary>
    public static int On_GSCmd_INSTANCE_WIPEOUT_RE(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceWipeoutRe gsCmdMsg
            = gsCmd as UEGSS2CInstanceWipeoutRe;
        DlgDungeon dungeonDlg = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (dungeonDlg != null && dungeonDlg.gameObject.activeSelf)
        {
            DlgDungeonCell cell = dungeonDlg.GetCurrentSelectCell();
            if (cell != null)
                cell.ResultOfWipeout(gsCmdMsg);
        }

        // EXPR and GOLD each cast their two parts to int before adding. For example, battle_exp
        // 120 and evaluate_exp 30 give EXPR 150. The stage is reported as SINGLE and the outcome
        // as WIN for every sweep.
        UEGrowthyMan.SendGrowthyPlayEndEvent(new UEPlayEndParam()
        {
            PID = gsCmdMsg.wipeout_tid.ToString(),
            EXPR = (int)gsCmdMsg.result.battle_exp + (int)gsCmdMsg.result.evaluate_exp,
            GOLD = (int)gsCmdMsg.result.battle_money + (int)gsCmdMsg.result.evaluate_money,
            ULV = UEGlobal.GetHostPlayerLevel().ToString(),
            LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString(),
            Mod = GROWTHY_PLAYEND_GMOD.DUNGEUN,
            PlayedStage = UEDungeon.DUNGEON_TYPE.SINGLE.ToString(),
            WinDtl = GROWTHY_PLAYEND_PWIN_DTL.MOPUP1,
            Win = GROWTHY_PLAYEND_PWIN.WIN
        });
        return 0;
    }

    /// <summary>
    /// Settles a ladder challenge. A loss (iswin 0) points fight power at PKLOSEPVP. Then the robot
    /// is stopped and the arena result dialog opens with the win flag under ARENA3V3. A win that
    /// beats the best rank opens the best-ranking dialog, and a stat event is sent.
    /// </summary>
    public static int On_GSCmd_PVP_INSTANCE_AWARD(UEGSCmd gsCmd)
    {
        UEGSS2CPvpladderChallengeAward gsCmdMsg
            = gsCmd as UEGSS2CPvpladderChallengeAward;
        // Any value other than 0 counts as a win in this handler.
        if (gsCmdMsg.iswin == 0)   // 0 false and player lose, 1 true
        {
            if (UEGlobal.GetFightPowerMan() != null)
                UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.PKLOSEPVP);
        }

        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }

        DlgArenaResult arenaResult = UEGlobal.GetUIMan().OpenDialog<DlgArenaResult>();
        if (arenaResult != null)
            arenaResult.Init((gsCmdMsg.iswin == 0) ? false : true, UEDungeon.DUNGEON_TYPE.ARENA3V3);

        if (gsCmdMsg.iswin != 0)  // 0 false , iswin
        {
            // A new best is detected when the stored best rank number is larger than the
            // defender's rank. For example, last_high_rank 50 and defender_rank 30 pass, and the
            // dialog shows 30 together with bind_cash.
            if (gsCmdMsg.last_high_rank > gsCmdMsg.defender_rank)
            {
                DlgArenaBestRanking dlg = UEGlobal.GetUIMan().OpenDialog<DlgArenaBestRanking>();
                if (dlg != null)
                    dlg.Init(gsCmdMsg.defender_rank, gsCmdMsg.bind_cash);
            }
        }

        // The event outcome is derived from the same iswin test used for the dialog, but is
        // reported under the PVP type.
        UEGrowthyMan.SendChaosBattleDungeonEvent(
            (gsCmdMsg.iswin == 0) ? GROWTHY_PLAYEND_PWIN.LOSS : GROWTHY_PLAYEND_PWIN.WIN,
                UEDungeon.DUNGEON_TYPE.PVP);

        return 0;
    }

    /// <summary>
    /// Stores the damage statistics for the result screen on the current dungeon; with no dungeon
    /// the message is dropped.
    /// </summary>
    public static int On_GSCmd_INSTANCE_BATTLE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceBattleInfo gsCmdMsg
            = gsCmd as UEGSS2CInstanceBattleInfo;
        if (null != UEGlobal.GetDungeon())
        {
            UEGlobal.GetDungeon().SetBattleResultDPSInfo(gsCmdMsg);
        }
        return 0;
    }

    /// <summary>
    /// Copies 3v3 arena status and counts into the arena manager. Failure counts are derived as
    /// total minus wins, so day_total_times 5 with day_win_times 3 gives TodayFailNum 2.
    /// </summary>
    public static int On_GSCmd_Arena_Info(UEGSCmd gsCmd)
    {
        UEGSS2CArenaInfo gsCmdMsg
            = gsCmd as UEGSS2CArenaInfo;
        UEArenaMan _ArenaMan = UEGlobal.GetArenaMan();
        if (_ArenaMan != null)
        {
            _ArenaMan.SetArenaStatus(gsCmdMsg.status);
            _ArenaMan.TodayWinNum = gsCmdMsg.day_win_times;
            _ArenaMan.TodayFailNum = gsCmdMsg.day_total_times - gsCmdMsg.day_win_times;
            _ArenaMan.WeekWinNum = gsCmdMsg.week_win_times;
            _ArenaMan.WeekFailNum = gsCmdMsg.week_total_times - gsCmdMsg.week_win_times;
            _ArenaMan.ResetTimes = gsCmdMsg.reset_times;

            // The arena dialog is refreshed only when it exists and is shown. Updating the manager
            // first matters because UpdateArenaInfo reads from it.
            DlgArena3V3 _ArenaDlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
            if (_ArenaDlg != null && _ArenaDlg.IsShow())
            {
                _ArenaDlg.UpdateArenaInfo();
            }
            // The ticket dialog is closed on every arena-info message, but only when the manager
            // exists.
            UEGlobal.GetUIMan().CloseDialog<DlgArena3V3Ticket>();
        }
        return 0;
    }

    /// <summary>
    /// Starts a 3v3 match. It sets the dungeon timer from a config fetched by a fixed id, then
    /// feeds the start dialog.
    /// </summary>
    public static int On_GSCmd_ARENA_BATTLE_START(UEGSCmd gsCmd)
    {
        UEGSS2CArenaStart gsCmdMsg
            = gsCmd as UEGSS2CArenaStart;
        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        if (_Dungeon != null)
        {
            DYNAMIC_INSTANCE_CONFIG _ArenaDungeon = UEDataUtil.GetDungeonConfig(
                4301u);
            if (_ArenaDungeon != null)
            {
                // The timer is the config's last_seconds plus the server countdown, cast to uint.
                // For example, 180 plus 10 gives 190. UsedTime restarts at 0.
                _Dungeon.CountDownTime = (uint)(_ArenaDungeon.last_seconds +
                                        gsCmdMsg.count_down);
                _Dungeon.UsedTime = 0.0f;
            }
        }

        // An existing start dialog is reused; one is opened only when GetDialog finds none.
        DlgArena3V3Start _StartDlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Start>();
        if (null == _StartDlg)
        {
            _StartDlg = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Start>();
        }

        if (null != _StartDlg)
        {
            _StartDlg.UpdataInfo(gsCmdMsg.info, gsCmdMsg.count_down);
        }
        return 0;
    }

    /// <summary>
    /// Settles a 3v3 match. A win_faction of 0 points fight power at PKLOSE3V3. The result dialog
    /// is then opened with the full message and the stat event is sent.
    /// </summary>
    public static int On_GSCmd_ARENA_BATTLE_RESULT(UEGSCmd gsCmd)
    {

        UEGSS2CArenaResult gsCmdMsg
            = gsCmd as UEGSS2CArenaResult;
        if (gsCmdMsg.win_faction == 0)
        {
            if (UEGlobal.GetFightPowerMan() != null)
                UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.PKLOSE3V3);
        }

        DlgArena3V3Result resultDlg = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Result>();
        if (null != resultDlg)
        {
            resultDlg.Init(gsCmdMsg);
        }

        UEGrowthyMan.Send3V3DungeonEvent(gsCmdMsg);
        return 0;
    }

    /// <summary>
    /// Starts a battlefield match. The timer uses the current dungeon's own config. The start
    /// dialog opens and shows the countdown even when no dungeon or config exists.
    /// </summary>
    public static int On_GSCmd_BATTLE_START(
        UEGSCmd gsCmd)
    {
        UEGSS2CBattleStart gsCmdMsg
            = gsCmd as UEGSS2CBattleStart;
        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        DATA_TYPE retType = DATA_TYPE.DT_INVALID;
        // Uses `as`, so a record of another type gives null and leaves the timer unchanged. When a
        // dungeon exists, GetDataMan() is called without a null check.
        DYNAMIC_INSTANCE_CONFIG _BattleData = _Dungeon == null ? null : UEGlobal.GetDataMan().GetData(
            _Dungeon.CurTemplID, ID_SPACE.ID_SPACE_CONFIG, out retType) as DYNAMIC_INSTANCE_CONFIG;
        if (_Dungeon != null && _BattleData != null)
        {
            _Dungeon.CountDownTime = (uint)(_BattleData.last_seconds +
                                    gsCmdMsg.count_down);
            _Dungeon.UsedTime = 0.0f;
        }
        DlgBattleStart startDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>();
        if (null != startDlg)
        {
            startDlg.SetCutDownTime(gsCmdMsg.count_down);
        }
        return 0;
    }

    /// <summary>
    /// A win_faction of -1 opens only the rank dialog and leaves the counter alone. Any other value
    /// updates the dungeon counter for its current template and opens the battle result dialog. The
    /// stat event is sent in both cases.
    /// </summary>
    public static int On_GSCmd_BATTLE_RESULT(
        UEGSCmd gsCmd)
    {
        UEGSS2CBattleResult gsCmdMsg
            = gsCmd as UEGSS2CBattleResult;

        if (gsCmdMsg.win_faction == -1)
        {
            DlgBattleRank resultDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleRank>();
            if (null != resultDlg)
            {
                resultDlg.RefreshInfo(gsCmdMsg);
            }
        }
        else
        {
            UEDungeon _Dungeon = UEGlobal.GetDungeon();
            if (_Dungeon != null)
            {
                _Dungeon.SetCounterInfo(true, _Dungeon.CurTemplID);
            }

            DlgBattleResult resultDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleResult>();
            if (null != resultDlg)
            {
                resultDlg.Init(gsCmdMsg);
            }
        }
        UEGrowthyMan.SendBattleDungeonEvent(gsCmdMsg);
        return 0;
    }

    //Chaos Battle
    public static int On_GSCmd_BATTLE_BRIEF_INFO(
        UEGSCmd gsCmd)
    {
        UEGSS2CBattleBriefInfo gsCmdMsg
            = gsCmd as UEGSS2CBattleBriefInfo;

        UEBattleMan _BattleMan = UEGlobal.GetBattleMan();
        if (_BattleMan != null)
        {
            _BattleMan.MyFaction = gsCmdMsg.myFaction;
            _BattleMan.Score = gsCmdMsg.score;
            _BattleMan.Mine_num = gsCmdMsg.mine_num;
            _BattleMan.Kill_npc_num = gsCmdMsg.kill_npc_num;
            _BattleMan.Kill_player_num = gsCmdMsg.kill_player_num;
            _BattleMan.Death_num = gsCmdMsg.death_num;
            // Entries are applied in order, so if two entries share a faction the later one's
            // values remain.
            for (int i = 0; i < gsCmdMsg.info.Length; i++)
            {
                if (gsCmdMsg.info[i].battle_faction == 0)
                {
                    _BattleMan.AttackerScore = gsCmdMsg.info[i].scores;
                    _BattleMan.AttackerKillPlayerNum = gsCmdMsg.info[i].kill_player_num;
                }                   
                else if (gsCmdMsg.info[i].battle_faction == 1)
                {
                    _BattleMan.DefencerScore = gsCmdMsg.info[i].scores;
                    _BattleMan.DefencerKillPlayerNum = gsCmdMsg.info[i].kill_player_num;
                }
                    
            }
        }

        // Refreshed after the manager update because UpdateInfo reads the values just stored.
        DlgBattleRecord battleRecordDlg = UEGlobal.GetUIMan().GetDialog<DlgBattleRecord>();
        if (battleRecordDlg != null)
        {
            battleRecordDlg.UpdateInfo();
        }

        return 0;
    }

    //Chaos Wars
    public static int On_GSCmd_CHAOS_WAR_START(UEGSCmd gsCmd)
    {
        UEGSS2CChaosWarStart gsCmdMsg
            = gsCmd as UEGSS2CChaosWarStart;
        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        if (_Dungeon != null)
        {
            DYNAMIC_INSTANCE_CONFIG _ChaosWarDungeon =
                UEDataUtil.GetDungeonConfig(_Dungeon.CurTemplID);
            if (_ChaosWarDungeon != null)
            {
                _Dungeon.CountDownTime = (uint)(_ChaosWarDungeon.last_seconds +
                                        gsCmdMsg.count_down);
                _Dungeon.UsedTime = 0.0f;
            }
        }

        DlgBattleStart startDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>();
        if (null != startDlg)
        {
            startDlg.SetCutDownTime(gsCmdMsg.count_down);
        }
        return 0;
    }

    /// <summary>
    /// Does not open a result dialog directly. It records today's common award by template and
    /// stores the message, then sets startResultDelay so the chaos-war manager can show the result
    /// later. The event is reported as a DRAW.
    /// </summary>
    public static int On_GSCmd_CHAOS_WAR_RESULT(
        UEGSCmd gsCmd)
    {
        UEGSS2CChaosWarResult gsCmdMsg
            = gsCmd as UEGSS2CChaosWarResult;

        // Both the manager and the current dungeon must exist, since the award is keyed by the
        // dungeon's template id.
        UEChaorsWarMan _ChaosMan = UEGlobal.GetChaorsWarMan();
        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        if (_ChaosMan != null && _Dungeon != null)
        {
            _ChaosMan.SetTodayCommonAward(_Dungeon.CurTemplID, gsCmdMsg.item_remain_num1);
            _ChaosMan.startResultDelay = true;
            _ChaosMan.gsChaosWar = gsCmdMsg;
        }

        UEGrowthyMan.SendChaosBattleDungeonEvent(
            GROWTHY_PLAYEND_PWIN.DRAW, UEDungeon.DUNGEON_TYPE.CHAOS_WAR);

        return 0;
    }

    /// <summary>
    /// The second argument is true when the victim is someone other than the host and false when
    /// the host was the victim.
    /// </summary>
    public static int On_GSCmd_CHAOS_WAR_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CChaosWarInfo gsCmdMsg
            = gsCmd as UEGSS2CChaosWarInfo;

        UEChaorsWarMan _ChaosMan = UEGlobal.GetChaorsWarMan();
        if (_ChaosMan != null)
        {
            _ChaosMan.AddInfo(gsCmdMsg, gsCmdMsg.victimInfo.roleId == UEGlobal.GetHostPlayerID() ? false : true);
        }

        return 0;
    }

    /// <summary>
    /// Adds the kill record to the arena manager's list when the manager exists.
    /// </summary>
    public static int On_GSCmd_ARENA_KILL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CArenaKillInfo gsCmdMsg
            = gsCmd as UEGSS2CArenaKillInfo;

        if (UEGlobal.GetArenaMan() != null)
        {
            UEGlobal.GetArenaMan().AddInfo(gsCmdMsg);
        }

        return 0;
    }

    /// <summary>
    /// Battlefield kills go to the chaos-war manager using the same victim-is-not-host flag as
    /// CHAOS_WAR_INFO.
    /// </summary>
    public static int On_GSCmd_BATTLE_KILL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CBattleKillInfo gsCmdMsg
            = gsCmd as UEGSS2CBattleKillInfo;

        if (UEGlobal.GetChaorsWarMan() != null)
        {
            UEGlobal.GetChaorsWarMan().AddInfo(gsCmdMsg, gsCmdMsg.victimInfo.roleId == UEGlobal.GetHostPlayerID() ? false : true);
        }

        return 0;
    }

    //Camp Battle
    public static int On_GSCmd_Camp_Battle_Prepare(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarPrepare gsCmdMsg
            = gsCmd as UEGSS2CCampWarPrepare;

        UECampBattleMan _Man = UEGlobal.GetCampBattleMan();
        if (UEGlobal.GetGame() != null && _Man != null && _Man.IsInCampBattleMap())
        {
            // The prepare countdown is prepare_end_tm minus server GMT time. For example, 1000
            // minus 940 shows 60 in the start dialog, and an end time not later than now opens no
            // countdown.
            int _ServerTime = UEGlobal.GetGame().GetServGMTTime();
            if (gsCmdMsg.prepare_end_tm > _ServerTime)
            {
                DlgBattleStart startDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>();
                if (startDlg != null)
                    startDlg.SetCutDownTime((int)gsCmdMsg.prepare_end_tm - _ServerTime);
            }

            // The situation dialog opens whether or not preparation is still running, and receives
            // the war end time.
            DlgCampSituation _SituationDlg = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>();
            if (_SituationDlg != null)
                _SituationDlg.SetEndTime((int)gsCmdMsg.war_end_tm);
        }

        return 0;
    }

    /// <summary>
    /// Repaints camp-war map icons for towers and strongpoints from the progress arrays. Nothing
    /// happens unless the map dialog, camp config and camp manager all exist.
    /// </summary>
    public static int On_GsCmd_Camp_Battle_Progress(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarProgress gsCmdMsg
            = gsCmd as UEGSS2CCampWarProgress;

        CampBattleConfig _CampConfig = UEDataUtil.GetCampBattleConfig();
        UECampBattleMan _CampMan = UEGlobal.GetCampBattleMan();
        DlgMapChild _MapDlg = UEGlobal.GetUIMan().GetDialog<DlgMapChild>();
        List<UIDataCampBattleMapPoint> _PointList = UIDataUtil.GetLstCampBattleMapPoint();
        if (_MapDlg != null && _CampConfig != null && _CampMan != null)
        {
            string icon_name = string.Empty;
            //Tower
            UECampBattleMan.CAMP_ENUM camp = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
            // Row i of towers belongs to the camp whose enum value equals i. For an index matching
            // neither camp, `camp` keeps its previous value, which is NONE_CAMP on the first pass.
            for (int i = 0; i < gsCmdMsg.towers.Length; i++)
            {
                if (i == (int)UECampBattleMan.CAMP_ENUM.CAMP_A)
                    camp = UECampBattleMan.CAMP_ENUM.CAMP_A;
                if (i == (int)UECampBattleMan.CAMP_ENUM.CAMP_B)
                    camp = UECampBattleMan.CAMP_ENUM.CAMP_B;

                for (int j = 0; j < gsCmdMsg.towers[i].Length; j++)
                {
                    // A tower value of 1 selects the icon variant for true, and any other value
                    // selects the false one.
                    icon_name = _CampMan.GetTowerIcon(camp,
                        gsCmdMsg.towers[i][j] == 1 ? true : false);
                    if (_PointList != null)
                    {
                        // Map points use type 1 for CAMP_A and 2 for CAMP_B, and 0 otherwise.
                        // Point Index is 1-based, so towers[CAMP_A][0] matches the point with type
                        // 1 and Index 1.
                        int _TypeIndex = 0;

                        if (camp == UECampBattleMan.CAMP_ENUM.CAMP_A)
                            _TypeIndex = 1;
                        if (camp == UECampBattleMan.CAMP_ENUM.CAMP_B)
                            _TypeIndex = 2;

                        for (int k = 0; k < _PointList.Count; k++)
                        {
                            if (_PointList[k].PointType == _TypeIndex &&
                                _PointList[k].Index == j + 1)
                            {
                                _MapDlg.ReSetSpecailPoint(_PointList[k].id, icon_name);
                            }
                        }
                    }
                }
            }
            //Strongpoint
            int _StrogArrayMinLen = 2;
            // Needs at least two strongpoint rows: row 0 marks CAMP_A ownership and row 1 marks
            // CAMP_B. The count comes from row 0, so row 1 must be at least as long.
            if (gsCmdMsg.strongpoints.Length >= _StrogArrayMinLen)
            {
                int _ListSize = gsCmdMsg.strongpoints[0].Length;
                for (int i = 0; i < _ListSize; i++)
                {
                    camp = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
                    // If both rows mark the same point, CAMP_A wins; if neither does, the point is
                    // drawn as NONE_CAMP.
                    if (gsCmdMsg.strongpoints[0][i] == 1)
                        camp = UECampBattleMan.CAMP_ENUM.CAMP_A;
                    else if (gsCmdMsg.strongpoints[1][i] == 1)
                        camp = UECampBattleMan.CAMP_ENUM.CAMP_B;

                    icon_name = _CampMan.GetStrongPointIcon(camp);
                    if (_PointList != null)
                    {
                        for (int j = 0; j < _PointList.Count; j++)
                        {
                            // Strongpoints match map points of type E_FORTIFIED, again using a
                            // 1-based Index (i + 1).
                            if (_PointList[j].PointType == (int)CampWarPoints.E_FORTIFIED &&
                                _PointList[j].Index == i + 1)
                            {
                                _MapDlg.ReSetSpecailPoint(_PointList[j].id, icon_name);
                            }
                        }
                    }
                }
            }

        }
        return 0;
    }

    /// <summary>
    /// Updates the PvP points shown in the situation dialog. A WinCamp of 0 or more ends the war:
    /// the situation dialog closes, the result dialog opens, and league activity config is
    /// requested.
    /// </summary>
    public static int On_GsCmd_Camp_Battle_PVP_Point(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarPVPPoint gsCmdMsg
            = gsCmd as UEGSS2CCampWarPVPPoint;

        DlgCampSituation _SituationDlg = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>();
        if (_SituationDlg != null)
        {
            _SituationDlg.SetPvpPoint(gsCmdMsg.CampAPoint, gsCmdMsg.CampBPoint);
        }

        // A negative WinCamp means no winner yet. The situation dialog was opened above just to
        // show the points and stays open.
        if (gsCmdMsg.WinCamp >= 0)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgCampSituation>();
            DlgCampResult _CampResult = UEGlobal.GetUIMan().OpenDialog<DlgCampResult>();
            if (_CampResult != null)
            {
                // Only CAMP_A and CAMP_B values set the winner. Any other non-negative value opens
                // the result dialog with no winner set.
                if (gsCmdMsg.WinCamp == (int)UECampBattleMan.CAMP_ENUM.CAMP_A)
                    _CampResult.SetWinCamp(UECampBattleMan.CAMP_ENUM.CAMP_A);
                else if (gsCmdMsg.WinCamp == (int)UECampBattleMan.CAMP_ENUM.CAMP_B)
                    _CampResult.SetWinCamp(UECampBattleMan.CAMP_ENUM.CAMP_B);
            }
            //camp battle request battle info
            UEC2SDlv.GetLeagueActivityConfig((uint)LANRAREL.LEAGUE_ROLE.CHASE_CAMP_BATTLE);
        }

        return 0;
    }

    /// <summary>
    /// Opens the situation dialog if needed and writes both camp scores into it.
    /// </summary>
    public static int On_GsCmd_Camp_War_Info_Re(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarCampInfoRe gsCmdMsg
            = gsCmd as UEGSS2CCampWarCampInfoRe;

        DlgCampSituation _SituationDlg = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>();
        if (_SituationDlg != null)
        {
            _SituationDlg.SetCampScore(gsCmdMsg.campAScore, gsCmdMsg.campBScore);
        }

        return 0;
    }

    /// <summary>
    /// Handles the reply to claiming a camp PvE reward. A non-zero result shows the server error
    /// text and stops. Success marks that reward level as GETTEN in the camp dialog and in the
    /// manager's state array, then shows a notice.
    /// </summary>
    public static int On_GsCmd_Gain_Camp_Reward_Item_Re(UEGSCmd gsCmd)
    {
        UEGSS2CGainCampRewardItemRe gsCmdMsg
            = gsCmd as UEGSS2CGainCampRewardItemRe;

        if (gsCmdMsg.result != 0)
        {
            //show error msg
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)gsCmdMsg.result),
                DlgTipMan.MessageType.ERROR, false);
            return 0;
        }

        DlgTheCamp _CampDlg = UEGlobal.GetUIMan().GetDialog<DlgTheCamp>();
        if (_CampDlg != null)
        {
            _CampDlg.SetAwardState(gsCmdMsg.reward_level, UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN);
        }
        UECampBattleMan _CampMan = UEGlobal.GetCampBattleMan();
        // The array is indexed by reward_level minus 1, so level 1 updates element 0 and levels
        // are assumed to start at 1.
        if (_CampMan != null && _CampMan.Pve_Award_State != null)
            _CampMan.Pve_Award_State[gsCmdMsg.reward_level - 1] =
                UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN;

        UEGlobal.ShowNotify(UEGlobal.GetString("CAMP_GET_PVE_LV_AWAED"),
            DlgTipMan.MessageType.ERROR, false);

        return 0;
    }

    /// <summary>
    /// Handles the blood-arena buff choice at a stage break. The death, result and start dialogs
    /// are closed and the manager is cleared before the null check, so the cleanup happens even
    /// when the cast fails. Then either the win dialog or the buff dialog opens, depending on
    /// time_out.
    /// </summary>
    public static int On_GSCmd_BloodArena_BuffInfo(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaBuffChoose gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaBuffChoose;

        DlgVision3V3Death deathDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if (deathDlg != null)
        {
            deathDlg.Close();
        }

        DlgVision3V3Result resultDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Result>();
        if (resultDlg != null)
        {
            resultDlg.Close();
        }

        DlgVision3V3Start startDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Start>();
        if (startDlg != null)
        {
            startDlg.Close();
        }

        UEBloodArenaMan _ArenaMan = UEGlobal.GetBloodArenaMan();
        if (_ArenaMan != null)
        {
            _ArenaMan.ClearAllInfo();
        }

        if (null == gsCmdMsg)
        {
            return 0;
        }

        // A time_out over 20 splits into a 20-second window kept on the message and a remaining
        // wait for the win dialog. For example, 35 becomes time_out 20 and nextWait 15. Values of
        // 20 or less go straight to the buff dialog.
        if (gsCmdMsg.time_out > 20u)
        {
            uint nextWait = gsCmdMsg.time_out - 20u;
            // The message itself is changed before SetInfo, so the win dialog sees the 20-second
            // value.
            gsCmdMsg.time_out = 20u;

            DlgVision3V3Win result =
                UIManager.Instance.OpenDialog<DlgVision3V3Win>();
            if (null != result)
            {
                result.SetInfo(gsCmdMsg, nextWait);
            }
        }
        else
        {
            DlgVision3V3Buff buffDlg
                = UIManager.Instance.OpenDialog<DlgVision3V3Buff>();
            if (null != buffDlg)
            {
                buffDlg.UpdateBuff(gsCmdMsg);
            }
        }

        return 0;
    }

    /// <summary>
    /// Starts a blood-arena stage. It sets the timer from a config fetched by a fixed id, opens the
    /// start dialog with the countdown, then closes the death, buff, result and message-box
    /// dialogs.
    /// </summary>
    public static int On_GSCmd_BloodArena_Start(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaStart gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaStart;

        if (null == gsCmdMsg)
        {
            return 0;
        }

        UEDungeon _Dungeon = UEGlobal.GetDungeon();
        if (_Dungeon != null)
        {
            DYNAMIC_INSTANCE_CONFIG _ArenaDungeon = UEDataUtil.GetDungeonConfig(
                9681u);
            if (_ArenaDungeon != null)
            {
                _Dungeon.CountDownTime = (uint)(_ArenaDungeon.last_seconds +
                                        gsCmdMsg.count_down);
                _Dungeon.UsedTime = 0.0f;
            }
        }

        DlgVision3V3Start _StartDlg = UEGlobal.GetUIMan().OpenDialog<DlgVision3V3Start>();
        if (null != _StartDlg)
        {
            _StartDlg.UpdataInfo(gsCmdMsg, gsCmdMsg.count_down);
        }

        DlgVision3V3Death deathDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if (deathDlg != null)
        {
            deathDlg.Close();
        }

        DlgVision3V3Buff buffDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (buffDlg != null)
        {
            buffDlg.Close();
        }

        DlgVision3V3Result resultDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Result>();
        if (resultDlg != null)
        {
            resultDlg.Close();
        }

        DlgMsgBox msgBoxDlg =
            UIManager.Instance.GetDialog<DlgMsgBox>();
        if (msgBoxDlg != null)
        {
            msgBoxDlg.Close();
        }

        return 0;
    }

    /// <summary>
    /// Shows the blood-arena outcome. It is a win only when the passed stage count equals the
    /// config's section_num: with section_num 5, pass 5 wins and pass 3 loses showing 3. The buff,
    /// start and death dialogs are then closed and the event is sent.
    /// </summary>
    public static int On_GSCmd_BloodArena_Result(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaResult gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaResult;

        if (null == gsCmdMsg)
        {
            return 0;
        }

        // With no config the handler returns before opening or closing any dialog.
        BLOOD_ARENA_CONFIG config = UEBloodArenaMan.GetBloodArenaConfig();
        if (null == config)
        {
            return 0;
        }

        bool isWin = (config.section_num == gsCmdMsg.pass);

        DlgVision3V3Result resultDlg =
            UIManager.Instance.OpenDialog<DlgVision3V3Result>();
        if (resultDlg != null)
        {
            resultDlg.ShowResult(isWin, gsCmdMsg.pass);
        }

        DlgVision3V3Buff buffDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (buffDlg != null)
        {
            buffDlg.Close();
        }

        DlgVision3V3Start startDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Start>();
        if (startDlg != null)
        {
            startDlg.Close();
        }

        DlgVision3V3Death deathDlg =
            UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if (deathDlg != null)
        {
            deathDlg.Close();
        }

        UEGrowthyMan.SendChaosBattleDungeonEvent(
            isWin ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.LOSS,
            UEDungeon.DUNGEON_TYPE.BLOODARENA);

        return 0;
    }

    public static int On_GSCmd_BloodArena_BriefInfo(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaBrief_info gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaBrief_info;

        if (null == gsCmdMsg)
        {
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// The purchase reply reaches the buff dialog only if it is currently created; otherwise it is
    /// dropped.
    /// </summary>
    public static int On_GSCmd_BloodArena_BuffBuy(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodBuffBuy gsCmdMsg
            = gsCmd as UEGSS2CBloodBuffBuy;

        if (null == gsCmdMsg)
        {
            return 0;
        }

        DlgVision3V3Buff buffDlg = UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (buffDlg != null)
        {
            buffDlg.BuffBuyRe(gsCmdMsg);
        }

        return 0;
    }

    /// <summary>
    /// The static pass data is updated before the arena dialog refreshes its section display, which
    /// reads that data.
    /// </summary>
    public static int On_GsCmd_BloodArena_PassData(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaPASSDATA gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaPASSDATA;

        if (gsCmdMsg == null)
        {
            return 0;
        }

        UEBloodArenaMan.UpdatePassData(gsCmdMsg);

        DlgVision3V3 _Dlg = UIManager.Instance.GetDialog<DlgVision3V3>();
        if (null != _Dlg)
        {
            _Dlg.UpdateSectoinInformation();
        }

        return 0;
    }

    /// <summary>
    /// The manager receives the message before the null check, so a failed cast still reaches
    /// AddInfo. The death dialog opens only when the host is the victim.
    /// </summary>
    public static int On_GSCmd_BloodArena_KillInfo(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaKillInfo gsCmdMsg
            = gsCmd as UEGSS2CBloodArenaKillInfo;

        if (UEGlobal.GetBloodArenaMan() != null)
        {
            UEGlobal.GetBloodArenaMan().AddInfo(gsCmdMsg);
        }

        if (null != gsCmdMsg)
        {
            if (gsCmdMsg.victimplayer.roleid == UEGlobal.GetHostPlayerID())
            {
                UIManager.Instance.OpenDialog<DlgVision3V3Death>();
            }
        }

        return 0;
    }

    /// <summary>
    /// Builds one tip listing players who have not logged in. Each name except the last is followed
    /// by the first separator text, and the second text is appended at the end. For names A and B
    /// the result is "A" + sep + "B" + suffix.
    /// </summary>
    public static int On_GsCmd_BloodArena_PlayerNotLogin(
        UEGSCmd gsCmd)
    {
        UEGSS2CBloodPlayerNotLogin gsCmdMsg
            = gsCmd as UEGSS2CBloodPlayerNotLogin;

        if (null == gsCmdMsg)
        {
            return 0;
        }

        // A count of zero returns before any string is built or shown.
        if (0 == gsCmdMsg.player_count)
        {
            return 0;
        }

        string allTip = null;

        // Loops over player_count entries, so infos must hold at least that many. A null name is
        // skipped together with its separator.
        for (int i = 0; i < gsCmdMsg.player_count; i++)
        {
            if (i == gsCmdMsg.player_count - 1)
            {
                if (null != gsCmdMsg.infos[i].name)
                {
                    // Appending to a null string in C# treats the null as empty, so the first name
                    // starts the text.
                    allTip += gsCmdMsg.infos[i].name;
                }
            }
            else
            {
                if (null != gsCmdMsg.infos[i].name)
                {
                    allTip += gsCmdMsg.infos[i].name;
                    allTip += UEGlobal.GetString("BLOOD_PLAYER_NOT_LOGIN1");
                }
            }
        }

        // If every name was null, allTip stays null and no notification is shown.
        if (null != allTip)
        {
            allTip += UEGlobal.GetString("BLOOD_PLAYER_NOT_LOGIN2");

            //send notify
            UEGlobal.ShowNotify(allTip,
                DlgTipMan.MessageType.ERROR, false);
        }

        return 0;
    }

    //Tower - Hundred Tower
    public static int On_GsCmd_Tower_Re(UEGSCmd gsCmd)
    {
        UEGSS2CTowerRe gsCmdMsg = gsCmd as UEGSS2CTowerRe;

        if (gsCmdMsg != null)
        {
            UEDungeon _Dungeon = UEGlobal.GetDungeon();
            if (_Dungeon != null)
            {
                _Dungeon.OnTowerInfoRe(gsCmdMsg);
            }

            DlgHundredTower _TowerDlg = UEGlobal.GetUIMan().GetDialog<DlgHundredTower>();
            if (_TowerDlg != null)
            {
                _TowerDlg.OnCmdTowerReCallBack();
            }

            DlgMain _MainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
            if (_MainDlg != null)
            {
                _MainDlg.UpdateTowerExpAddDisPlay(true);
            }
        }

        return 0;
    }

    /// <summary>
    /// The tower dialog gets the layer data when it exists. The tower result is shown only if the
    /// current dungeon is a TOWER and the host is inside an instance.
    /// </summary>
    public static int On_GsCmd_TowerLayer_Re(UEGSCmd gsCmd)
    {
        UEGSS2CTowerLayerRe gsCmdMsg = gsCmd as UEGSS2CTowerLayerRe;
        if (gsCmdMsg != null)
        {
            DlgHundredTower _TowerDlg = UIManager.Instance.GetDialog<DlgHundredTower>();
            if (_TowerDlg != null)
            {
                _TowerDlg.OnDataRecieve(gsCmdMsg);
            }

            UEDungeon _Dungeon = UEGlobal.GetDungeon();
            if (_Dungeon != null && _Dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.TOWER
                && UEPlayerUtil.IsHostInInstance())
            {
                _Dungeon.ShowTowerResult(gsCmdMsg);
            }
        }

        return 0;
    }

    /// <summary>
    /// A retcode of 0 updates the dungeon's ticket state and then the tower dialog. Any other code
    /// shows the server error text and changes nothing.
    /// </summary>
    public static int On_GsCmd_Tower_Buy_Challenge_Re(UEGSCmd gsCmd)
    {
        UEGSS2CBuyTowerChallengeTimeRe gsCmdMsg = gsCmd as UEGSS2CBuyTowerChallengeTimeRe;
        if (gsCmdMsg != null)
        {
            if (gsCmdMsg.retcode == 0)
            {
                UEDungeon _Dungeon = UEGlobal.GetDungeon();
                if (_Dungeon != null)
                {
                    _Dungeon.OnBuyTowerTicketRe(gsCmdMsg);
                }

                DlgHundredTower _TowerDlg = UIManager.Instance.GetDialog<DlgHundredTower>();
                if (_TowerDlg != null)
                {
                    _TowerDlg.OnBuyTowerTicketRe(gsCmdMsg);
                }
                
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((LANRAREL.GS_ERROR)gsCmdMsg.retcode),
                    DlgTipMan.MessageType.ERROR, false);
            }
        }
        return 0;
    }

    /// <summary>
    /// Forwards instance drop info to the current dungeon when one exists.
    /// </summary>
    public static int On_GsCmd_Instance_Item_Drop(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceItemDrop gsCmdMsg = gsCmd as UEGSS2CInstanceItemDrop;
        if (gsCmdMsg != null)
        {
            UEDungeon _Dungeon = UEGlobal.GetDungeon();
            if (_Dungeon != null)
            {
                _Dungeon.OnDropItemInfo(gsCmdMsg);
            }
        }
        return 0;
    }

    /// <summary>
    /// Starts a player-transform instance. The order is: timer from the current template's config,
    /// start countdown dialog, manager start handling, and finally a record dialog refresh that
    /// reads the manager.
    /// </summary>
    public static int On_GSCmd_PLAYER_TRANSFORM_START(
        UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformInstStart gsCmdMsg
            = gsCmd as UEGSS2CPlayerTransformInstStart;
        if (gsCmdMsg != null)
        {
            UEDungeon _Dungeon = UEGlobal.GetDungeon();
            if (_Dungeon != null)
            {
                DYNAMIC_INSTANCE_CONFIG _PlayerTransConfig = UEDataUtil.GetDungeonConfig(
                    _Dungeon.CurTemplID);
                if (_PlayerTransConfig != null)
                {
                    _Dungeon.CountDownTime = (uint)(_PlayerTransConfig.last_seconds +
                                            gsCmdMsg.count_down);
                    _Dungeon.UsedTime = 0.0f;
                }
            }

            DlgBattleStart startDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>();
            if (null != startDlg)
            {
                startDlg.SetCutDownTime(gsCmdMsg.count_down);
            }

            UEPlayerTransformMan _PlayerTransMan = UEGlobal.GetPlayerTransformMan();
            if (_PlayerTransMan != null)
            {
                _PlayerTransMan.OnInstStartCmd(gsCmdMsg);
            }

            DlgPlayerTransformRecord _Record = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
            if (_Record != null)
            {
                _Record.UpdateInfo();
            }
        }
        return 0;
    }

    /// <summary>
    /// The manager processes the kill message and then adds it to its list, before the record
    /// dialog refreshes from that state.
    /// </summary>
    public static int On_GSCmd_PLAYER_TRANSFORM_KILL_INFO(
        UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformKillInfo gsCmdMsg
            = gsCmd as UEGSS2CPlayerTransformKillInfo;

        UEPlayerTransformMan _PlayerTransMan = UEGlobal.GetPlayerTransformMan();
        if (_PlayerTransMan != null)
        {
            _PlayerTransMan.OnKillInfoCmd(gsCmdMsg);
            _PlayerTransMan.AddInfo(gsCmdMsg);
        }

        DlgPlayerTransformRecord _Record = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (_Record != null)
        {
            _Record.UpdateInfo();
        }

        return 0;
    }

    /// <summary>
    /// The manager stores the result before the record refresh. The battle result dialog then opens
    /// in its player-transform mode without receiving the message.
    /// </summary>
    public static int On_GSCmd_PLAYER_TRANSFORM_RESULT(
        UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformInstResult gsCmdMsg
            = gsCmd as UEGSS2CPlayerTransformInstResult;

        UEPlayerTransformMan _PlayerTransMan = UEGlobal.GetPlayerTransformMan();
        if (_PlayerTransMan != null)
        {
            _PlayerTransMan.OnResultCmd(gsCmdMsg);
        }

        DlgPlayerTransformRecord _Record = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (_Record != null)
        {
            _Record.UpdateInfo();
        }

        DlgBattleResult resultDlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleResult>();
        if (null != resultDlg)
        {
            resultDlg.InitPlayerTransform();
        }

        return 0;
    }

    /// <summary>
    /// Syncs scores into the transform manager, then refreshes the record dialog if it exists.
    /// </summary>
    public static int On_GSCmd_PLAYER_TRANSFORM_INFO(
        UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformInstInfo gsCmdMsg
            = gsCmd as UEGSS2CPlayerTransformInstInfo;

        UEPlayerTransformMan _PlayerTransMan = UEGlobal.GetPlayerTransformMan();
        if (_PlayerTransMan != null)
        {
            _PlayerTransMan.OnSyncScoreCmd(gsCmdMsg);
        }

        DlgPlayerTransformRecord _Record = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (_Record != null)
        {
            _Record.UpdateInfo();
        }

        return 0;
    }

    /// <summary>
    /// The maze drop reply is forwarded to the maze manager, or dropped when the manager is
    /// missing.
    /// </summary>
    public static int On_GSCmd_APOCALYPSE_DROP(
        UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeDrop gsCmdMsg
            = gsCmd as UEGSS2CApocalypseMazeDrop;

        UEHostApocalypseMaze _ApocalypseMaze = UEGlobal.GetApocalypseMazeMan();
        if (_ApocalypseMaze != null)
            _ApocalypseMaze.OnGsCmdApocalypseMazeDropItemRe(gsCmdMsg);

        return 0;
    }

    //ApocalypseMaze re
    public static int On_GSCmd_APOCALYPSE_RE(
        UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeRe gsCmdMsg
            = gsCmd as UEGSS2CApocalypseMazeRe;

        UEHostApocalypseMaze _ApocalypseMaze = UEGlobal.GetApocalypseMazeMan();
        if (_ApocalypseMaze != null)
            _ApocalypseMaze.OnGsCmdApocalypseMazeOpRe(gsCmdMsg);

        return 0;
    }


    //Apocalypse info
    public static int On_GSCmd_APOCALYPSE_INFO(
        UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeInfo gsCmdMsg
            = gsCmd as UEGSS2CApocalypseMazeInfo;

        UEHostApocalypseMaze _ApocalypseMaze = UEGlobal.GetApocalypseMazeMan();
        if (_ApocalypseMaze != null)
            _ApocalypseMaze.OnGsCmdApocalypseMazeInfo(gsCmdMsg);

        return 0;
    }
    //regist gscmd handler
    public static void RegistGSCmdDungeon(UEGSCmdHandler handler)
    {
        if (null == handler)
        {
            return;
        }

        //INSTANCE_CREATE
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_RESULT,
            On_GSCmd_INSTANCE_CREATE_RESULT);
        //INSTANCE_CREATE_ASK
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_ASK,
            On_GSCmd_INSTANCE_CREATE_ASK);
        //INSTANCE_CREATE_NOTIFY
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_NOTIFY,
            On_GSCmd_INSTANCE_CREATE_NOTIFY);
        //INSTANCE_ENTER_RESULT
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_ENTER_RESULT,
            On_GSCmd_INSTANCE_ENTER_RESULT);
        //INSTANCE_LEAVE_TIME_NOTIFY
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_LEAVE_TIME_NOTIFY,
            On_GSCmd_INSTANCE_LEAVE_TIME_NOTIFY);
        //INSTANCE_AWARD
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_AWARD,
            On_GSCmd_INSTANCE_AWARD);
        //INSTANCE_ENTER_FIRSTTIME
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_ENTER_FIRSTTIME,
            On_GSCmd_INSTANCE_ENTER_FIRSTTIME);
        //PLAYER_INSTANCE_INFO
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_INFO,
            On_GSCmd_PLAYER_INSTANCE_INFO);
        //INSTANCE_GRADE
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_GRADE,
            On_GSCmd_INSTANCE_GRADE);
        //PLAYER_INSTANCE_GRADES_DATA
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_GRADES_DATA,
            On_GSCmd_PLAYER_INSTANCE_GRADES_DATA);
        // Instance times and sweep replies are routed to their handlers.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_TIMES_DATA,
            On_GSCmd_PLAYER_INSTANCE_TIMES_DATA);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_WIPEOUT_RE,
            On_GSCmd_INSTANCE_WIPEOUT_RE);
        // The PvP instance award protocol is handled by the ladder challenge award handler.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_AWARD_PVP_INSTANCE,
            On_GSCmd_PVP_INSTANCE_AWARD);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_BATTLE_INFO,
            On_GSCmd_INSTANCE_BATTLE_INFO);

        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_INFO,
            On_GSCmd_Arena_Info);//3V3

        // The 3v3 start and result protocols are registered together with the arena info above.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_BATTLE_START,
            On_GSCmd_ARENA_BATTLE_START);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_BATTLE_RESULT,
            On_GSCmd_ARENA_BATTLE_RESULT);
        // Chaos battle
        //BF
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_START,
            On_GSCmd_BATTLE_START);
        // Battlefield result and brief-info protocols.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_RESULT,
            On_GSCmd_BATTLE_RESULT);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_BRIEF_INFO,
            On_GSCmd_BATTLE_BRIEF_INFO);
        //CW
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_START,
            On_GSCmd_CHAOS_WAR_START);
        // Chaos-war result and info protocols.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_RESULT,
            On_GSCmd_CHAOS_WAR_RESULT);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_INFO,
            On_GSCmd_CHAOS_WAR_INFO);
        // Arena and battlefield kill feeds; the battlefield one is handled by the chaos-war
        // manager.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_KILL_INFO,
            On_GSCmd_ARENA_KILL_INFO);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_KILL_INFO,
            On_GSCmd_BATTLE_KILL_INFO);
        //Camp Battle
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PREPARE,
            On_GSCmd_Camp_Battle_Prepare);
        // The rest of the camp-war protocols: progress, PvP points, camp info and reward claim.
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PROGRESS,
            On_GsCmd_Camp_Battle_Progress);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PVP_POINT,
            On_GsCmd_Camp_Battle_PVP_Point);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_INFO_RE,
            On_GsCmd_Camp_War_Info_Re);
        handler.RegisterCmdHandler((int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_GAIN_CAMP_REWARD_ITEM_RE,
            On_GsCmd_Gain_Camp_Reward_Item_Re);
        //Blood Battle
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Buff,
            On_GSCmd_BloodArena_BuffInfo);
        // Blood-arena start and result protocols, taken from the S2CProtocol enum.
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Start,
            On_GSCmd_BloodArena_Start);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Result,
            On_GSCmd_BloodArena_Result);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Kill,
            On_GSCmd_BloodArena_KillInfo);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_PassData,
            On_GsCmd_BloodArena_PassData);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodPlayerNotLogin,
            On_GsCmd_BloodArena_PlayerNotLogin);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Brief_info,
            On_GSCmd_BloodArena_BriefInfo);
        handler.RegisterCmdHandler((int)S2CProtocol.S2C_Protocol_BloodArena_Buy,
            On_GSCmd_BloodArena_BuffBuy);
        //Tower - HundredTower
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Tower_Request,
            On_GsCmd_Tower_Re);
        // Tower layer info and ticket purchase replies, taken from the P2SProtocol enum.
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Tower_Layer_Info,
            On_GsCmd_TowerLayer_Re);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Buy_Tower_Ticket_Re,
            On_GsCmd_Tower_Buy_Challenge_Re);
        // Instance drop replies are handled by the current dungeon.
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Instance_Drop_Re,
            On_GsCmd_Instance_Item_Drop);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_PlayerTransform_KillInfo,
            On_GSCmd_PLAYER_TRANSFORM_INFO);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_PlayerTransform_PointInfo,
            On_GSCmd_PLAYER_TRANSFORM_KILL_INFO);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_PlayerTransform_Result,
            On_GSCmd_PLAYER_TRANSFORM_RESULT);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_PlayerTransform_Start,
            On_GSCmd_PLAYER_TRANSFORM_START);
        //Maze
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Instance_Maze_Drop_Re,
            On_GSCmd_APOCALYPSE_DROP);
        // The maze navigation reply goes to the operation handler, and the maze info reply to the
        // info handler.
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Instance_Maze_Nav_Re,
            On_GSCmd_APOCALYPSE_RE);
        handler.RegisterCmdHandler((int)P2SProtocol.P2S_Protocol_Instance_Maze_Info_Re,
            On_GSCmd_APOCALYPSE_INFO);
        

    }
}
