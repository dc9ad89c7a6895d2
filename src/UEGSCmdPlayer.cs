using System;
using System.Collections.Generic;
using UnityEngine;
using UEGameConstant = BelraVex.UEGameConstant;
using UELogMan = BelraVex.UELogMan;
using LoggerFile = BelraVex.LoggerFile;

/// <summary>
/// 服务器消息协议处理(人物相关消息handler注册)
/// </summary>
public class UEGSCmdPlayer
{
    private const ulong STATE_MASK_INVADE = 1UL << 6;
    private const ulong STATE_MASK_DART = 1UL << 14;
    private const ulong STATE_MASK_LEAGUE_WAR = 1UL << 23;
    private const ulong STATE_MASK_DYING = 1UL << 32;
    private const ulong STATE_MASK_FLOATING = 1UL << 33;
    private const ulong STATE_MASK_PATH_MOVE = 1UL << 39;
    private const ulong STATE_MASK_LEAGUE_WAR_SCORE = 1UL << 60;

    public static int On_GSCmd_PLAYER_DIED(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerDied gsCmd_PlayerDie = gsCmd as UEGSS2CPlayerDied;
        UEElsePlayer target = UEGlobal.GetElsePlayer(gsCmd_PlayerDie.idPlayer);
        if (target != null)
        {
            target.Killed(gsCmd_PlayerDie.idKiller);
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_REVIVE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerRevive gsCmd_PlayerRevive = gsCmd as UEGSS2CPlayerRevive;

        if (gsCmd_PlayerRevive.idPlayer == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                BelraVex.EffectParam param = new BelraVex.EffectParam();
                param.Name = @"Effect&Program&Prefabs&CHUANSONG00&CHUANSONG_LiKai00";
                param.CanRelease = true;
                UEGlobal.AddEntityEffect(host.GetActiveEntity(), param);
                //跨服战--跨服战场中复活不设置复活界面打开类型
                bool bCentralBattle = false;
                if (UEGlobal.IsServerCentral())
                {
                    if (UEGlobal.GetDungeon() != null && (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE || UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR))
                        bCentralBattle = true;
                }
                if (!bCentralBattle && UEGlobal.GetFightPowerMan() != null)
                    UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.REVIVE, gsCmd_PlayerRevive.sReviveType);

                host.Revive(gsCmd_PlayerRevive);

                DlgRevive dlgRevive = UEGlobal.GetUIMan().GetDialog<DlgRevive>();
                if (dlgRevive != null && dlgRevive.IsShow())
                {
                    dlgRevive.Close();
                }
            }
        }
        else if (UENetDef.IsPlayerID(gsCmd_PlayerRevive.idPlayer))
        {
            UEElsePlayer target = UEGlobal.GetElsePlayer(gsCmd_PlayerRevive.idPlayer);
            if (target != null)
            {
                target.Revive(gsCmd_PlayerRevive);
            }
        }

        return 0;
    }

    public static int On_GSCmd_LEVEL_UP(UEGSCmd gsCmd)
    {
        UEGSS2CLevelUp gsCmd_LevelUp = gsCmd as UEGSS2CLevelUp;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (gsCmd_LevelUp.idPlayer == host.CID)
        {
            UEHostTask hostTask = UEGlobal.GetHostTaskMan();
            if (hostTask != null && !hostTask.canRefreshTaskUI)
            {
                return 2;
            }

            //播放升级特效
            BelraVex.EffectParam param = new BelraVex.EffectParam();
            param.Name = @"Effect&CommonEffect&BUFF&Prefabs&PLAY_ShengJi";
            param.CanRelease = true;
            UEGlobal.AddEntityEffect(host.GetActiveEntity(), param);

            //刷新活动红点
            if (UEGlobal.GetRedPointMan() != null && UEGlobal.GetActivityMan() != null)
            {
                UEGlobal.GetActivityMan().SetNewActivityRedPoint(UEGlobal.GetActivityMan().GetNewOpen(host.Level, gsCmd_LevelUp.LV, ACTIVITY_PARENT_TYPE.NORMAL));
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Activity, UEGlobal.GetActivityMan().RedPointActivity.Count <= 0 ? false : true);
                UEGlobal.GetActivityMan().SetNewPVPActivityRedPoint(UEGlobal.GetActivityMan().GetNewOpen(host.Level, gsCmd_LevelUp.LV, ACTIVITY_PARENT_TYPE.PVP));
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.PVPActivity, UEGlobal.GetActivityMan().RedPointPVPActivity.Count <= 0 ? false : true);
            }

            bool bFirstBattle = true;
            List<UIDataRedPointLevel> uiDataRedPoints = UIDataUtil.GetLstRedPointLevel();
            if (uiDataRedPoints != null && uiDataRedPoints.Count > 0 && UEGlobal.IsLimited(uiDataRedPoints[0].battle_limit))
                bFirstBattle = false;

            //双人跨服战
            bool bFirstChaosWar = true;
            if (uiDataRedPoints != null && uiDataRedPoints.Count > 0 && UEGlobal.IsLimited(uiDataRedPoints[0].ChaosWar_limit))
                bFirstChaosWar = false;

            bool bFirstHorcrux = true;
            if (uiDataRedPoints != null && uiDataRedPoints.Count > 0 && UEGlobal.IsLimited(uiDataRedPoints[0].horcrux_limit))
                bFirstHorcrux = false;

            host.Level = gsCmd_LevelUp.LV;

            if (UEGlobal.GetTipTweenMan() != null)
            {
                UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.LvlUp);
            }

            if (UEGlobal.GetRedPointMan() != null)
            {
                if (!bFirstBattle && uiDataRedPoints != null && uiDataRedPoints.Count > 0 && !UEGlobal.IsLimited(uiDataRedPoints[0].battle_limit))
                {
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Battle, true);
                }
            }

            //双人跨服战
            if (UEGlobal.GetRedPointMan() != null)
            {
                if (!bFirstChaosWar && uiDataRedPoints != null && uiDataRedPoints.Count > 0 && !UEGlobal.IsLimited(uiDataRedPoints[0].ChaosWar_limit))
                {
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChaosWar, true);
                }
            }

            if (UEGlobal.GetRedPointMan() != null)
            {
                if (!bFirstHorcrux && uiDataRedPoints != null && uiDataRedPoints.Count > 0 && !UEGlobal.IsLimited(uiDataRedPoints[0].horcrux_limit))
                {
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Horcrux, true);
                }
            }

            //某些功能达到某等级解锁
            UESkillRuneMan skillMan = UEGlobal.GetSkillRuneMan();
            if (skillMan != null)
            {
                skillMan.UnlockSkills();
            }

            UIUnlockMan.GetInstance().CheckLock();

            if (UEGlobal.GetHelpMan() != null)
            {
                UEGlobal.GetHelpMan().OnHelpEvent(UEHelpMan.HelpShowType.LevelChange, gsCmd_LevelUp.LV);
            }

            UEFightPowerMan fightpowerMan = UEGlobal.GetFightPowerMan();
            if (fightpowerMan != null)
            {
                fightpowerMan.SetCoolDownFightPower();
            }

            //刷新SDK角色信息
            UEGameRun gameRun = UEGlobal.GetGameRun();
            if (UEGlobal.IsUseChannelSDK() && gameRun != null)
            {
                SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.INFO_CHANGE, gameRun.SelRoleInfo.id
                    , UEDataUtil.UnmarshalString(gameRun.SelRoleInfo.name)
                    , Convert.ToByte(host.Level)
                    , gameRun.SelRoleInfo.league_id
                    , string.Empty, UETimeUtil.GetServerTimeStr());
            }

            //growthy埋点
            UEItemParam growthyItemParam = new UEItemParam();
            growthyItemParam.TAG = GROWTHY_ITEM_TAG.CHANGE;
            growthyItemParam.CAT = GROWTHY_ITEM_ICAT.CHARACTER;
            growthyItemParam.RSLT = GROWTHY_ITEM_RSLT.SUCCESS;
            growthyItemParam.RSN = GROWTHY_ITEM_RSN.G_MISSION_QUEST_REWARD;
            growthyItemParam.ITEM_ID = string.Empty;
            growthyItemParam.ITEM_NM = "UPGRADE";
            growthyItemParam.ILV = string.Empty;
            growthyItemParam.ILV_S = string.Empty;
            growthyItemParam.ITEM_C = 1;
            growthyItemParam.STR2 = host.Level.ToString();
            UEGrowthyMan.SendGrowthyItemEvent(growthyItemParam);
            UEGrowthyMan.SendUserCharInfo(GROWTHY_USERCHAR_STAT.OWN);

            switch (gsCmd_LevelUp.LV)
            {
                case 10:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level10");
                    break;
                case 25:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level25");
                    break;
                case 30:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level30");
                    break;
                case 40:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level40");
                    break;
                case 45:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level45");
                    break;
                case 50:
                    SDKMan.GetInstance().SendTuneSDKEvent("user_level50");
                    break;
            }
			
            if (UEDistrictConf.IsIntegerGrade(host.Level))
            {
                string evtName = "LevelUp" + host.Level;
                Dictionary<string, string> eventValues = new Dictionary<string, string>();
                eventValues.Add(evtName, host.Level.ToString());

                int curServerID = UEGlobal.GetSession().curSever.ServerClusterId;
                string server = curServerID.ToString();

                long hostUid = UEGlobal.GetSession().CharacterID;
                string character = hostUid.ToString();
               string channel = SDKMan.GetInstance().uid;

                eventValues.Add("af_server", server);
                eventValues.Add("af_account", channel);
                eventValues.Add("af_char", character);
                SDKMan.GetInstance().AnalyticsTask(evtName, eventValues);
            }

            UEPreviewPush preview = UEGlobal.GetPreviewPush();
            if (preview != null)
                preview.TriggerPush(UEPreviewPush.TRIGGER_TYPE.TRIGGER_UPGRADE);
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_CURE_START(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCureStart gsCmd_CureStart = gsCmd as UEGSS2CPlayerCureStart;
        long doctorPlayerID = gsCmd_CureStart.idDoctor;
        long dyingPlayerID = gsCmd_CureStart.idDyingPlayer;
        uint myCureTime = (uint)(gsCmd_CureStart.use_time_in_sec * UEGameConstant.MillisecondPerSecond);
        UEPlayer dyingPlayerTarget = null;
        UEPlayer doctorPlayerTarget = null;

        dyingPlayerTarget = UEGlobal.GetPlayer(dyingPlayerID);
        if (dyingPlayerTarget != null)
        {
            dyingPlayerTarget.SetBeingCured(doctorPlayerID, myCureTime);
        }

        doctorPlayerTarget = UEGlobal.GetPlayer(doctorPlayerID);
        if (doctorPlayerTarget != null)
        {
            doctorPlayerTarget.SetCuringDying(dyingPlayerID, myCureTime);
        }

        long hostPlayerID = UEGlobal.GetHostPlayerID();
        if (hostPlayerID == gsCmd_CureStart.idDoctor || hostPlayerID == gsCmd_CureStart.idDyingPlayer)
        {
            UEProgressMan progressMan = UEGlobal.GetProgerssMan();
            if (progressMan != null)
            {
                progressMan.Show(UEProgressMan.DlgProgressType.Operateing, 0, gsCmd_CureStart.use_time_in_sec
                    , UEGlobal.GetString("PROGRESS_CURE"), true, true);
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_CURE_STOP(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCureStop gsCmd_CureStop = gsCmd as UEGSS2CPlayerCureStop;
        long doctorPlayerID = gsCmd_CureStop.idDoctor;
        long dyingPlayerID = gsCmd_CureStop.idDyingPlayer;
        long hostPlayerID = UEGlobal.GetHostPlayerID();
        if (hostPlayerID == gsCmd_CureStop.idDoctor || hostPlayerID == gsCmd_CureStop.idDyingPlayer)
        {
            UEProgressMan progressMan = UEGlobal.GetProgerssMan();
            if (progressMan != null)
            {
                progressMan.Hide(UEProgressMan.DlgProgressType.Operateing);
            }
        }

        UENetDef.CURE_STOP_REASON stopReason = (UENetDef.CURE_STOP_REASON)gsCmd_CureStop.reason;
        UEPlayer dyingPlayerTarget = null;
        UEPlayer doctorPlayerTarget = null;

        dyingPlayerTarget = UEGlobal.GetPlayer(dyingPlayerID);
        if (doctorPlayerID > 0)
        {
            doctorPlayerTarget = UEGlobal.GetPlayer(doctorPlayerID);
        }
        else
        {
            if (dyingPlayerTarget != null)
                doctorPlayerTarget = UEGlobal.GetPlayer(dyingPlayerTarget.CureParam.idDoctorPlayer);
        }

        if (doctorPlayerTarget != null)
        {
            doctorPlayerTarget.StopCuringDying();
        }

        if (stopReason == UENetDef.CURE_STOP_REASON.FINISH)
        {
            if (dyingPlayerTarget != null)
            {
                dyingPlayerTarget.StopBeingCured();

                if (dyingPlayerTarget.IsHostPlayer())
                {
                    UEHostPlayer hostDyingPlayer = dyingPlayerTarget as UEHostPlayer;
                    if (hostDyingPlayer != null && hostDyingPlayer.FSM != null)
                    {
                        hostDyingPlayer.FSM.OnDyingStateChanged();
                    }
                }
                else
                {
                    UEElsePlayer elseDyingPlayer = dyingPlayerTarget as UEElsePlayer;
                    if (elseDyingPlayer != null && elseDyingPlayer.FSM != null)
                    {
                        elseDyingPlayer.FSM.OnDyingStateChanged();
                    }
                }
            }
        }
        else
        {
            if (dyingPlayerTarget != null && doctorPlayerID == dyingPlayerTarget.CureParam.idDoctorPlayer)
            {
                dyingPlayerTarget.CureParam.isBeingCured = false;
                dyingPlayerTarget.CureParam.idDoctorPlayer = -1;
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_ENTER_SPEC_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEnterSpecState gsCmd_EnterSpecState = gsCmd as UEGSS2CPlayerEnterSpecState;
        UEPlayer target = UEGlobal.GetPlayer(gsCmd_EnterSpecState.playerId);
        if (target != null)
        {
            switch ((UENetDef.SPEC_STATE)gsCmd_EnterSpecState.state)
            {
                case UENetDef.SPEC_STATE.DYING:
                    target.States |= STATE_MASK_DYING;
                    if (target.IsHostPlayer())
                    {
                        UEHostPlayer hostTarget = target as UEHostPlayer;
                        if (hostTarget != null && hostTarget.FSM != null)
                        {
                            hostTarget.FSM.OnDyingStateChanged();
                        }

                        DlgInstanceTime copydlg = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
                        if (copydlg != null)
                        {
                            copydlg.DyingTimeInc();
                        }
                    }
                    else
                    {
                        UEElsePlayer elseTarget = target as UEElsePlayer;
                        if (elseTarget != null && elseTarget.FSM != null)
                        {
                            elseTarget.FSM.OnDyingStateChanged();
                        }
                    }
                    break;
                case UENetDef.SPEC_STATE.FLOATING:
                    target.States |= STATE_MASK_FLOATING;
                    if (target.IsHostPlayer())
                    {
                        UEHostPlayer hostTarget = target as UEHostPlayer;
                        if (hostTarget != null && hostTarget.FSM != null)
                        {
                            hostTarget.FSM.OnFloatingStateChanged();
                        }
                    }
                    else
                    {
                        UEElsePlayer elseTarget = target as UEElsePlayer;
                        if (elseTarget != null && elseTarget.FSM != null)
                        {
                            elseTarget.FSM.OnFloatingStateChanged();
                        }
                    }
                    break;
                case UENetDef.SPEC_STATE.LEAGUE_WAR:
                    target.States |= STATE_MASK_LEAGUE_WAR;
                    break;
                case UENetDef.SPEC_STATE.DART:
                    target.States |= STATE_MASK_DART;
                    target.SetFollowing((uint)gsCmd_EnterSpecState.param);
                    break;
                case UENetDef.SPEC_STATE.COMBAT:
                    if (target.IsElsePlayer() && target.CntOutOfFighting != null)
                    {
                        UEElsePlayer elseTarget = target as UEElsePlayer;
                        if (elseTarget != null)
                        {
                            elseTarget.CntOutOfFighting.Reset();
                            elseTarget.CntOutOfFighting.pause = true;
                            if (!elseTarget.Fighting)
                            {
                                elseTarget.Fighting = true;
                                if (elseTarget.FSM != null)
                                {
                                    elseTarget.FSM.OnFighingStateChanged();
                                }
                            }
                        }
                    }
                    break;
                case UENetDef.SPEC_STATE.LEAGUE_WAR_SCORE:
                    target.States |= STATE_MASK_LEAGUE_WAR_SCORE;
                    break;
            }
        }
        return 0;
    }

    public static int On_GSCmd_PLAYER_LEAVE_SPEC_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerLeaveSpecState gsCmd_LeaveSpecState = gsCmd as UEGSS2CPlayerLeaveSpecState;
        UEPlayer target = UEGlobal.GetPlayer(gsCmd_LeaveSpecState.playerId);
        if (target != null)
        {
            switch ((UENetDef.SPEC_STATE)gsCmd_LeaveSpecState.state)
            {
                case UENetDef.SPEC_STATE.DYING:
                    target.StopBeingCured();

                    ulong caseValue1 = ~STATE_MASK_DYING;
                    target.States &= caseValue1;
                    if (target.IsHostPlayer())
                    {
                        UEHostPlayer hostTarget = target as UEHostPlayer;
                        if (hostTarget != null && hostTarget.FSM != null)
                        {
                            hostTarget.FSM.OnDyingStateChanged();
                        }
                    }
                    else
                    {
                        UEElsePlayer elseTarget = target as UEElsePlayer;
                        if (elseTarget != null && elseTarget.FSM != null)
                        {
                            elseTarget.FSM.OnDyingStateChanged();
                        }
                    }
                    break;
                case UENetDef.SPEC_STATE.FLOATING:
                    ulong caseValue2 = ~STATE_MASK_FLOATING;
                    target.States &= caseValue2;
                    if (target.IsHostPlayer())
                    {
                        UEHostPlayer hostTarget = target as UEHostPlayer;
                        if (hostTarget != null && hostTarget.FSM != null)
                        {
                            hostTarget.FSM.OnFloatingStateChanged();
                        }
                    }
                    else
                    {
                        UEElsePlayer elseTarget = target as UEElsePlayer;
                        if (elseTarget != null && elseTarget.FSM != null)
                        {
                            elseTarget.FSM.OnFloatingStateChanged();
                        }
                    }
                    break;
                case UENetDef.SPEC_STATE.LEAGUE_WAR:
                    ulong caseValue3 = ~STATE_MASK_LEAGUE_WAR;
                    target.States &= caseValue3;
                    break;
                case UENetDef.SPEC_STATE.DART:
                    ulong caseValue4 = ~STATE_MASK_DART;
                    target.States &= caseValue4;
                    target.SetFollowing(0);
                    break;
                case UENetDef.SPEC_STATE.COMBAT:
                    if (target.IsElsePlayer() && target.CntOutOfFighting != null)
                    {
                        target.CntOutOfFighting.Reset();
                        target.CntOutOfFighting.pause = false;
                    }
                    break;
                case UENetDef.SPEC_STATE.LEAGUE_WAR_SCORE:
                    ulong caseValue5 = ~STATE_MASK_LEAGUE_WAR_SCORE;
                    target.States &= caseValue5;
                    break;
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_GATHER_OP_START(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherOpStart gsCmd_GatherOpStart = gsCmd as UEGSS2CPlayerGatherOpStart;
        UEMatter target = UEGlobal.GetMatter(gsCmd_GatherOpStart.mid);
        if (target == null)
        {
            return 0;
        }
        UEMatterMine mine = target as UEMatterMine;
        if (mine == null)
        {
            return 0;
        }
        MINE_CONFIG mineConf = mine.MineConf;

        UEPlayer player = UEGlobal.GetPlayer(gsCmd_GatherOpStart.pid);
        if (player != null)
        {
            player.StartGatherOperation(gsCmd_GatherOpStart.mid, 2000, mineConf.player_action);
            if (player.CID == UEGlobal.GetHostPlayerID())
            {
                string progressText = UEGlobal.GetDataMan().GetTextByID(mineConf.progress_text_id);
                UEProgressMan pm = UEGlobal.GetProgerssMan();
                if (pm != null)
                {
                    if (string.IsNullOrEmpty(progressText))
                    {
                        pm.Show(UEProgressMan.DlgProgressType.Gather, 0, gsCmd_GatherOpStart.use_time_in_sec, true, true);
                    }
                    else
                    {
                        pm.Show(UEProgressMan.DlgProgressType.Gather, 0, gsCmd_GatherOpStart.use_time_in_sec, progressText, true, true);
                    }
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_GATHER_OP_STOP(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherOpStop gsCmd_GatherOpStop = gsCmd as UEGSS2CPlayerGatherOpStop;
        UEPlayer player = UEGlobal.GetPlayer(gsCmd_GatherOpStop.pid);
        if (player != null)
        {
            player.StopGatherOperation();
            if (player.CID == UEGlobal.GetHostPlayerID())
            {
                UEProgressMan pm = UEGlobal.GetProgerssMan();
                if (pm != null)
                {
                    pm.Hide(UEProgressMan.DlgProgressType.Gather);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_GATHER_END(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerGatherEnd gsCmd_GatherOpEnd = gsCmd as UEGSS2CPlayerGatherEnd;
        UEPlayer player = UEGlobal.GetPlayer(gsCmd_GatherOpEnd.pid);
        if (player != null)
        {
            player.EndGatherOperation();
            if (player.CID == UEGlobal.GetHostPlayerID())
            {
                UEProgressMan pm = UEGlobal.GetProgerssMan();
                if (pm != null)
                {
                    pm.Hide(UEProgressMan.DlgProgressType.Gather);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_SWITCH_SKIN_RE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSwitchSkinRe gsCmd_PlayerSwitchSkinRe = gsCmd as UEGSS2CPlayerSwitchSkinRe;
        UEPlayer player = UEGlobal.GetPlayer(gsCmd_PlayerSwitchSkinRe.player_id);

        if (player != null)
        {
            player.SetNewSkin(gsCmd_PlayerSwitchSkinRe.skin_id);

            //皮肤切换，在主城的假人
            if (UEGlobal.GetDemoPlayerMan() != null)
            {
                UEDemoPlayer demo = UEGlobal.GetDemoPlayerMan().GetDemoPlayer(29);
                if (demo != null)
                {
                    demo.SetNewSkin(player.SkinID);
                }
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_PATHMOVE_START(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveStart gsCmd_PATHMOVE_START = gsCmd as UEGSS2CPlayerPathmoveStart;
        if (gsCmd_PATHMOVE_START.pid == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                host.StartPathMove(gsCmd_PATHMOVE_START.path_tid, (int)gsCmd_PATHMOVE_START.path_segment);
                host.States |= STATE_MASK_PATH_MOVE;
            }
        }
        else
        {
            UEElsePlayer target = UEGlobal.SeekOutElsePlayer(gsCmd_PATHMOVE_START.pid);
            if (target != null)
            {
                target.SetPathMoveNextSeg(gsCmd_PATHMOVE_START.path_tid, (int)gsCmd_PATHMOVE_START.path_segment);
                target.States |= STATE_MASK_PATH_MOVE;
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_PATHMOVE_SEGMENT_END(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveSegmentEnd gsCmd_PLAYER_PATHMOVE_SEGMENT_END = gsCmd as UEGSS2CPlayerPathmoveSegmentEnd;
        if (gsCmd_PLAYER_PATHMOVE_SEGMENT_END.pid == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            UEHostFSM hostFSM = host == null ? null : host.FSM;
            if (hostFSM != null)
            {
                UEHostStatePathMove curPathMoveState = hostFSM.GetCurStateAs_PathMove();
                if (curPathMoveState != null)
                {
                    curPathMoveState.ForceEndPathMove();
                }

                ulong value = ~STATE_MASK_PATH_MOVE;
                host.States &= value;
            }
        }
        else
        {
            UEElsePlayer target = UEGlobal.SeekOutElsePlayer(gsCmd_PLAYER_PATHMOVE_SEGMENT_END.pid);
            if (target != null)
            {
                target.SetPathMoveNextSeg(gsCmd_PLAYER_PATHMOVE_SEGMENT_END.path_tid, gsCmd_PLAYER_PATHMOVE_SEGMENT_END.path_segment + 1);
                ulong value = ~STATE_MASK_PATH_MOVE;
                target.States &= value;
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_PATHMOVE_CORRECT(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerPathmoveCorrect gsCmd_PLAYER_PATHMOVE_CORRECT = gsCmd as UEGSS2CPlayerPathmoveCorrect;
        if (gsCmd_PLAYER_PATHMOVE_CORRECT.pid == UEGlobal.GetHostPlayerID())
        {
            UEGlobal.GetHostPlayer().CorrectPathMove(gsCmd_PLAYER_PATHMOVE_CORRECT.path_tid, gsCmd_PLAYER_PATHMOVE_CORRECT.path_segment, gsCmd_PLAYER_PATHMOVE_CORRECT.time_acc);
        }
        return 0;
    }

    public static int On_GSCmd_PLAYER_RENAME(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerRename gsCmd_PlayerRename = gsCmd as UEGSS2CPlayerRename;
        UEElsePlayer target = UEGlobal.GetElsePlayer(gsCmd_PlayerRename.playerID);
        if (target != null)
        {
            target.Name = gsCmd_PlayerRename.newName;
            target.RenameTime += 1;

            //更新玩家名称cache
            if (UEGlobal.GetPlayerInfoCache() != null)
            {
                UEGlobal.GetPlayerInfoCache().CachePlayerName(gsCmd_PlayerRename.playerID, gsCmd_PlayerRename.newName);
            }

            if (target.HeadDlgMan != null)
            {
                target.HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, gsCmd_PlayerRename.newName);
            }

            //growthy埋点
            SDKMan.GetInstance().LineSequentialEvent("NICKNAME_E", "INFLOW_SEQUENTIAL");
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_ACHIEVEMENTPOINT(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerAchievementPoint gsCmd_PLAYER_ACHIEVEMENTPOINT = gsCmd as UEGSS2CPlayerAchievementPoint;
        //更新玩家存在的成就点
        int newAchievePoint = 0;
        UEPlayer target = UEGlobal.GetPlayer(gsCmd_PLAYER_ACHIEVEMENTPOINT.playerID);
        if (target != null)
        {
            newAchievePoint = gsCmd_PLAYER_ACHIEVEMENTPOINT.achievementPoint - target.Achievement;
            if (target.IsHostPlayer() && newAchievePoint > 0 && !target.isFirstAchievementSyn)
            {
                DlgTipMan ImMan = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
                if (ImMan != null)
                {
                    ImMan.ShowAchievePointTip(newAchievePoint);
                }
            }
            target.Achievement = gsCmd_PLAYER_ACHIEVEMENTPOINT.achievementPoint;
            target.isFirstAchievementSyn = false;
        }

        DlgAdventureMain adventure = UEGlobal.GetUIMan().GetDialog<DlgAdventureMain>();
        if (adventure != null)
        {
            adventure.RefreshAchievementPoint();
        }

        return 0;
    }

    public static int On_GSCmd_SELF_POWER(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerFightValue gsCmd_PLAYER_FIGHTVALUE = gsCmd as UEGSS2CPlayerFightValue;

        UEFightPowerMan fpm = UEGlobal.GetFightPowerMan();
        if (fpm != null)
        {
            fpm.mFightPower[UEFightPowerMan.FPType.EQUIP] = gsCmd_PLAYER_FIGHTVALUE.equip_power;
            fpm.mFightPower[UEFightPowerMan.FPType.SERVANT] = gsCmd_PLAYER_FIGHTVALUE.servant_power;
            fpm.mFightPower[UEFightPowerMan.FPType.GEM] = gsCmd_PLAYER_FIGHTVALUE.gem_power;
            fpm.mFightPower[UEFightPowerMan.FPType.SKILL] = gsCmd_PLAYER_FIGHTVALUE.skill_power_for_helper;
            fpm.mFightPower[UEFightPowerMan.FPType.WING] = gsCmd_PLAYER_FIGHTVALUE.wing_power;
            fpm.mFightPower[UEFightPowerMan.FPType.MOUNT] = gsCmd_PLAYER_FIGHTVALUE.mount_power;
            fpm.setFPDifferList();
        }

#if !UNITY_IPHONE
        UEPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && fpm != null)
        {
            int newPower = gsCmd_PLAYER_FIGHTVALUE.self_power + gsCmd_PLAYER_FIGHTVALUE.equip_power +
                gsCmd_PLAYER_FIGHTVALUE.servant_power + gsCmd_PLAYER_FIGHTVALUE.gem_power + gsCmd_PLAYER_FIGHTVALUE.skill_power +
                gsCmd_PLAYER_FIGHTVALUE.mount_power + gsCmd_PLAYER_FIGHTVALUE.wing_power + gsCmd_PLAYER_FIGHTVALUE.horcrux_power +
                gsCmd_PLAYER_FIGHTVALUE.military_power + gsCmd_PLAYER_FIGHTVALUE.common_cultivate_power;
            if (host.FightPower != 0 && host.FightPower != newPower)
            {
                UEHomeLandMan homelandMan = UEGlobal.GetHomelandMan();
                if (homelandMan != null && !homelandMan.IsInHomeInstance() && UEGlobal.GetTipTweenMan() != null)
                {
                    if (host.FightPower > newPower)
                    {
                        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
                        if (conf != null)
                        {
                            int nLevel = UEGlobal.GetHostPlayerLevel();
                            int nLimit = conf.FightPowerDecShowLvLimit;
                            if (nLevel >= nLimit && nLimit > 0)
                                UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.FightPoint, host.FightPower, newPower);
                        }
                    }
                    else
                    {
                        UEGlobal.GetTipTweenMan().AddTween(UETipTweenMan.TipTweenType.FightPoint, host.FightPower, newPower);
                    }
                }
            }
            host.FightPower = newPower;
        }
#endif
        return 0;
    }

    public static int On_GSCmd_BROAD_FIGHT_VALUE(UEGSCmd gsCmd)
    {
        return 0;
    }

    public static int On_GSCmd_PLAYER_INVADER_STATE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInvaderState gsCmd_PlayerInvaderState = gsCmd as UEGSS2CPlayerInvaderState;
        UEPlayer player = UEGlobal.GetPlayer(gsCmd_PlayerInvaderState.who);
        if (player != null)
        {
            if (gsCmd_PlayerInvaderState.bState)
            {
                player.States |= STATE_MASK_INVADE;
            }
            else
            {
                ulong value = ~STATE_MASK_INVADE;
                player.States &= value;
            }
        }

        return 0;
    }

    /// <summary>
    /// 角色解锁等级，法力回复技能等级回包
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PLAYER_UNLOCK_EFFECT_LV(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerUnlockEffectLVLRe re = gsCmd as UEGSS2CPlayerUnlockEffectLVLRe;
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (host != null)
        {
            host.SetMaxActiveEffectLv(re.maxActiveEffectLV);
        }

        DlgFlash flashEffect = UEGlobal.GetUIMan().GetDialog<DlgFlash>();
        if (flashEffect != null)
        {
            for (int i = 0; i < flashEffect._scrollView.GetCellCount(); i++)
            {
                flashEffect.UpdateScrollViewCell(flashEffect._scrollView.GetCell(i), i);
            }
            flashEffect.RefreshUI();
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_EQUIP_GET"), DlgTipMan.MessageType.SPECIAL);

        return 0;
    }

    /// <summary>
    /// 切换法力回复技能等级回包
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_PLAYER_SWITCH_EFFECT_LV(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerSwitchEffectLVLRe re = gsCmd as UEGSS2CPlayerSwitchEffectLVLRe;

        UEPlayer target = UEGlobal.GetPlayer(re.playerID);
        if (target != null)
        {
            target.SetServerEffectLv(re.curEffectLV);
        }

        return 0;
    }

    public static int On_GSCmd_PK_Level_Notify(UEGSCmd gsCmd)
    {
        UEGSS2CPK_LEVEL_NOTIFY _gs = gsCmd as UEGSS2CPK_LEVEL_NOTIFY;
        UEPlayer obj = UEGlobal.GetPlayer(_gs.roleId);
        if (obj != null)
            obj.PKLevel = _gs.pkLevel;
        return 0;
    }

    public static int On_GSCmd_PK_Value_Notify(UEGSCmd gsCmd)
    {
        UEGSS2CPK_VALUE_NOTIFY _gs = gsCmd as UEGSS2CPK_VALUE_NOTIFY;
        UEPlayer obj = UEGlobal.GetPlayer(_gs.roleId);
        if (obj != null)
        {
            obj.PKValue = _gs.pkValue;
            if (obj.IsHostPlayer())
            {
                DlgHostInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgHostInfo>();
                if (dlg != null)
                    dlg.RefreshPkValue();
            }
        }
        return 0;
    }

    private static int On_GSCmd_League_info_Notify(UEGSCmd gsCmd)
    {
        UEGSS2CLeagueInfoNotify notify = gsCmd as UEGSS2CLeagueInfoNotify;
        if (UEGlobal.GetLeagueMan() == null)
            return 0;

        UEPlayer player = UEGlobal.GetPlayer(notify.pid);
        if (player != null)
        {
            if (UEGlobal.GetPlayerInfoCache() != null)
            {
                UEPlayerInfo info = UEGlobal.GetPlayerInfoCache().GetPlayerInfo(notify.pid);
                if (info != null)
                    info.leagueID = notify.league_id;
            }
            if (notify.league_id != 0)
            {
                UELeague league = UEGlobal.GetLeagueMan().GetLeague(notify.league_id);
                if (league != null)
                {
                    player.SetLeague(league);
                    player.LeagueCaste = (LEAGUE_CASTES)notify.league_rank;
                    if (!league.IsBriefReady())
                    {
                        UEGlobal.GetLeagueMan().RequestElsePlayerLeague(notify.league_id);
                    }
                }
            }
            else
            {
                player.SetLeague(null);
            }

            // 活动状态变化提醒
            if (player.IsHostPlayer())
            {
                UEPlayerUtil.CheckCanReceiveLeagueWarTask();
            }
        }

        return 0;
    }

    private static int On_GSCmd_Player_Prop(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerExtProp player = gsCmd as UEGSS2CPlayerExtProp;

        UEObserveMan.Get().setExtPropInfo(player);
        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }

        return 0;
    }

    private static int On_GSCmd_Player_ObserveInfo(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInfoForObserve obj = gsCmd as UEGSS2CPlayerInfoForObserve;
        UEObserveMan.Get().setDemoPlayerInfo(obj);

        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }

        return 0;
    }

    private static int On_GSCmd_PLAYER_TITLE_LIST(UEGSCmd gsCmd)
    {
        UEGSS2CTitleList recv = gsCmd as UEGSS2CTitleList;

        UETitleMan.Get().getList(recv);
        DlgAdventureName dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return 0;
    }

    private static int On_GSCmd_PLAYER_ADD_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerAddTitle recv = gsCmd as UEGSS2CPlayerAddTitle;

        UETitleMan.Get().AddTitle(recv);
        DlgAdventureName dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return 0;
    }

    private static int On_GSCmd_PLAYER_DEL_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerDelTitle recv = gsCmd as UEGSS2CPlayerDelTitle;

        UETitleMan.Get().DeleteTitle(recv);
        DlgAdventureName dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
        return 0;
    }

    private static int On_GSCmd_PLAYER_CHANGE_TITLE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerChangeTitle recv = gsCmd as UEGSS2CPlayerChangeTitle;

        UEPlayer obj = UEGlobal.GetPlayer(recv.who);
        if (obj != null)
        {
            UETitleInfo title = UETitleMan.Get().getTitleInfo(recv.title);
            obj.mTitleInfo = title;

            if (recv.who == UEGlobal.GetHostPlayerID())
            {
                UETitleMan.Get().setCurTitle(recv.title);
                DlgAdventureName dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureName>();
                if (dlg != null)
                {
                    dlg.UpdateView();
                }
            }
        }

        return 0;
    }

    private static int On_GSCmd_Player_Cruise_Start(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruiseStart recv = gsCmd as UEGSS2CPlayerCruiseStart;
        UEWeddingCarMan carMan = UEGlobal.GetWeddingCarMan();
        if (carMan != null)
            carMan.Parade(recv.BrideId, recv.GroomId, recv.StartTime, recv.WeddingIndex);
        return 0;
    }

    private static int On_GSCmd_Player_Cruise_Pos(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruisePos recv = gsCmd as UEGSS2CPlayerCruisePos;
        UEWeddingCarMan carMan = UEGlobal.GetWeddingCarMan();
        if (carMan != null)
            carMan.Parade(recv.BrideId, recv.GroomId, recv.StartTime, recv.WeddingIndex);
        return 0;
    }

    private static int On_GSCmd_Player_Cruise_End(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerCruiseEnd recv = gsCmd as UEGSS2CPlayerCruiseEnd;
        UEWeddingCarMan carMan = UEGlobal.GetWeddingCarMan();
        if (carMan != null)
            carMan.EndParade();
        return 0;
    }

    private static int On_GSCmd_RANDOM_STORE_DATA(UEGSCmd gsCmd)
    {
        UEGSS2CRandomStoreData recv = gsCmd as UEGSS2CRandomStoreData;
        if (UEGlobal.GetExchangeRandomMan() != null)
            UEGlobal.GetExchangeRandomMan().On_GSCmd_RANDOM_STORE_DATA(recv);
        return 0;
    }

    private static int On_GSCmd_BROAD_BECOME_COUPLE(UEGSCmd gsCmd)
    {
        UEGSS2CBROADBECOMECOUPLE recv = gsCmd as UEGSS2CBROADBECOMECOUPLE;
        UELogMan.LogError("On_GSCmd_BROAD_BECOME_COUPLE husband=" + recv.husband + " wife=" + recv.wife + " state=" + recv.status, LoggerFile.LF_DEFAULT);
        UEPlayer infoHsband = UEGlobal.GetPlayer(recv.husband);
        UEPlayer infoWife = UEGlobal.GetPlayer(recv.wife);
        if (infoHsband != null)
        {
            infoHsband.MarriageState = (UEPlayerDef.MARRIAGE_STATE)recv.status;
            if (infoHsband.MarriageState == UEPlayerDef.MARRIAGE_STATE.WUSHUANG)
                infoHsband.SpouseId = 0;
            else
                infoHsband.SpouseId = recv.wife;
        }
        if (infoWife != null)
        {
            infoWife.MarriageState = (UEPlayerDef.MARRIAGE_STATE)recv.status;
            if (infoWife.MarriageState == UEPlayerDef.MARRIAGE_STATE.WUSHUANG)
                infoWife.SpouseId = 0;
            else
                infoWife.SpouseId = recv.husband;
        }
        return 0;
    }

    private static int On_GSCmd_PLAYER_INFO_CHANGE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInfoChange recv = gsCmd as UEGSS2CPlayerInfoChange;
        UEPlayer spousePlayer = UEGlobal.GetPlayer(recv.roleId);
        if (spousePlayer != null)
        {
            spousePlayer.CampMask = (uint)recv.faction;
        }
        return 0;
    }

    private static int On_GSCmd_CAMP_WAR_SELF_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarSelfInfo recv = gsCmd as UEGSS2CCampWarSelfInfo;

        UECampBattleMan.CAMP_ENUM myCamp = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
        if (recv.camp_index == 0)
        {
            myCamp = UECampBattleMan.CAMP_ENUM.CAMP_A;
        }
        if (recv.camp_index == 1)
        {
            myCamp = UECampBattleMan.CAMP_ENUM.CAMP_B;
        }

        UECampBattleMan.SetHostCamp(UEGlobal.GetHostPlayer(), myCamp);
        if (myCamp == UECampBattleMan.CAMP_ENUM.NONE_CAMP)
        {
            DlgTheCamp dlgTheCamp = UEGlobal.GetUIMan().GetDialog<DlgTheCamp>();
            if (dlgTheCamp != null)
            {
                UEGlobal.GetUIMan().CloseDialog<DlgTheCamp>();
                UEGlobal.GetUIMan().OpenDialog<DlgJoinTheCamp>(false);
            }
        }
        else
        {
            DlgJoinTheCamp dlgJoinTheCamp = UEGlobal.GetUIMan().GetDialog<DlgJoinTheCamp>();
            if (dlgJoinTheCamp != null)
            {
                UEGlobal.GetUIMan().CloseDialog<DlgJoinTheCamp>();
                UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(false);
            }
        }
        return 0;
    }

    private static int On_GSCmd_SWITCH_PROF_RE(UEGSCmd gsCmd)
    {
        return 0;
    }

    private static int On_GSCmd_GEM_CONVERT_RE(UEGSCmd gsCmd)
    {
        return 0;
    }

    public static int On_GSCmd_MILITARY_TITLE_CHANGE(UEGSCmd gsCmd)
    {
        UEGSS2CMilitaryTitleChange recv = gsCmd as UEGSS2CMilitaryTitleChange;

        UEPlayer target = UEGlobal.GetPlayer(recv.playerID);
        if (target != null)
        {
            target.MilitaryTitleBigLevel = recv.military_big_level;
            target.MilitaryTitleSmallLevel = recv.military_small_level;
        }

        return 0;
    }
    private static int On_GSCmd_Send_Detail_FightValue(UEGSCmd gsCmd)
    {
        UEGSS2CSendDetailFightValue obj = gsCmd as UEGSS2CSendDetailFightValue;
        UEObserveMan.Get().setFightValue(obj);

        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }

        return 0;
    }

    private static int On_GSCmd_Self_Base_Prop(UEGSCmd gsCmd)
    {
        UEGSS2CSelfBaseProp obj = gsCmd as UEGSS2CSelfBaseProp;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.SetBaseProp(obj);
        }
        return 0;
    }

	public static void RegistGSCmdPlayer(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_DIED, On_GSCmd_PLAYER_DIED);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_REVIVE, On_GSCmd_PLAYER_REVIVE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_LEVELUP, On_GSCmd_LEVEL_UP);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CURE_START, On_GSCmd_PLAYER_CURE_START);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CURE_STOP, On_GSCmd_PLAYER_CURE_STOP);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_ENTER_SPEC_STATE, On_GSCmd_PLAYER_ENTER_SPEC_STATE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_LEAVE_SPEC_STATE, On_GSCmd_PLAYER_LEAVE_SPEC_STATE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_OP_START, On_GSCmd_PLAYER_GATHER_OP_START);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_OP_STOP, On_GSCmd_PLAYER_GATHER_OP_STOP);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_END, On_GSCmd_PLAYER_GATHER_END);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_SWITCH_SKIN_RE, On_GSCmd_PLAYER_SWITCH_SKIN_RE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_START, On_GSCmd_PLAYER_PATHMOVE_START);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_SEGMENT_END, On_GSCmd_PLAYER_PATHMOVE_SEGMENT_END);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_CORRECT, On_GSCmd_PLAYER_PATHMOVE_CORRECT);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_RENAME, On_GSCmd_PLAYER_RENAME);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_ACHIEVEMENTPOINT, On_GSCmd_PLAYER_ACHIEVEMENTPOINT);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_FIGHTVALUE, On_GSCmd_SELF_POWER);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_BROADCAST, On_GSCmd_BROAD_FIGHT_VALUE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_INVADER, On_GSCmd_PLAYER_INVADER_STATE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_ACTIVEEFFECT_UNLOCK_RE, On_GSCmd_PLAYER_UNLOCK_EFFECT_LV);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_ACTIVEEFFECT_SWITCH_RE, On_GSCmd_PLAYER_SWITCH_EFFECT_LV);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_PK_LEVEL_NOTIFY, On_GSCmd_PK_Level_Notify);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_PK_VALUE_NOTIFY, On_GSCmd_PK_Value_Notify);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_LEAGUE_NOTIFY, On_GSCmd_League_info_Notify);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_OB_PLAYERPROP, On_GSCmd_Player_Prop);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_OB_PLAYER, On_GSCmd_Player_ObserveInfo);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_TITLE_LIST, On_GSCmd_PLAYER_TITLE_LIST);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_ADD_TITLE, On_GSCmd_PLAYER_ADD_TITLE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_DEL_TITLE, On_GSCmd_PLAYER_DEL_TITLE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CHANGE_TITLE, On_GSCmd_PLAYER_CHANGE_TITLE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_START, On_GSCmd_Player_Cruise_Start);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_POS, On_GSCmd_Player_Cruise_Pos);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_END, On_GSCmd_Player_Cruise_End);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_RANDOM_STORE_DATA, On_GSCmd_RANDOM_STORE_DATA);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_BROAD_BECOME_COUPLE, On_GSCmd_BROAD_BECOME_COUPLE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_INFO_CHANGE, On_GSCmd_PLAYER_INFO_CHANGE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_CAMPWAR_JOIN, On_GSCmd_CAMP_WAR_SELF_INFO);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_SWITCH_ROLE_RE, On_GSCmd_SWITCH_PROF_RE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_CONVERT_GEM_RE, On_GSCmd_GEM_CONVERT_RE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_PLAYER_MILITARY_TITLE_CHANGE, On_GSCmd_MILITARY_TITLE_CHANGE);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_OB_PLAYERTOTAL, On_GSCmd_Send_Detail_FightValue);
        handler.RegisterCmdHandler((int)GS2C_PROTOCOL.GS2C_OB_SELFBASEPROP, On_GSCmd_Self_Base_Prop);
	}
}
