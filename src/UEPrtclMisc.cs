/*
 * Static handlers for assorted server messages, plus the method that binds each handler to its
 * protocol type on a ProtocolHandler. RegisterPrtclMisc must run on the handler before these
 * messages arrive; until then none of these methods is called. When called, each handler casts the
 * incoming Protocol to its concrete response type and updates shared state reached through
 * UEGlobal, such as the session, caches, the host player, config and managers. It then refreshes
 * whichever dialogs the UI manager reports as existing. Every handler returns 0 whatever the
 * outcome, so results are reported only through notifications, logs or changed state.
 */
using UnityEngine;
using System.Collections;
using System;

using BelraVex;
using LANRAREL;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state; every member is static and reached through the delegates created in
/// RegisterPrtclMisc.
/// </summary>
public class UEPrtclMisc
{
    #region protocol handle

    /// <summary>
    /// Passes the whole error message to the current session. It is registered at network-layer
    /// priority rather than the default.
    /// </summary>
    static private int On_Protocol_ErrorInfo(Protocol protocol)
    {
        UEGlobal.GetSession().OnPrtcErrorInfo(protocol);

        return 0;
    }

    static private int On_Protocol_PlayerLogout(Protocol protocol)
    {
        // The as-cast yields null for a message of another type, and the handler then does
        // nothing.
        PlayerLogout pPlayerLogout = protocol as PlayerLogout;
        if (pPlayerLogout != null)
        {
            // The server's result code is reinterpreted as the logout type. False is passed as the
            // second argument.
            UEGlobal.LogOut((UENetDef.LOGOUT_TYPE)pPlayerLogout.result, false);
        }
        return 0;
    }

    private static int On_Protocol_PlayerBaseInfo_Re(Protocol pProtocol)
    {
        GetPlayerBaseInfo_Re pRe = pProtocol as GetPlayerBaseInfo_Re;
        // Routes another player's base info by id. The host's own id is ignored. A player already
        // known to UEGlobal gets the info applied directly. Otherwise the info goes to the player
        // info cache, if a cache exists.
        LANRAREL.Rpcdata.ElsePlayerBaseInfo eb_info = pRe.player;

        // is host
        if (eb_info.id == UEGlobal.GetHostPlayerID())
            return 0;

        // is else player
        UEElsePlayer pElsePlayer = UEGlobal.GetElsePlayer(eb_info.id, 0, false);
        if (pElsePlayer != null)
        {
            // The last two arguments to GetElsePlayer are 0 and false. A non-null result means the
            // player is present, so the info is applied to that object instead of being cached.
            pElsePlayer.SetPlayerBaseInfo(eb_info);
        }

        // the player is not in scene
        else
        {
            // The cache is looked up twice. If it is absent, info for a player not in the scene is
            // dropped.
            if (UEGlobal.GetPlayerInfoCache() != null)
                UEGlobal.GetPlayerInfoCache().CachePlayerInfo(eb_info);
        }

        return 0;
    }

    public static int On_Protocol_PlayerBriefInfo_Re(Protocol protocol)
    {
        GetPlayerBriefInfo_Re pRe = protocol as GetPlayerBriefInfo_Re;
        // The retcode is compared against ERR_SUCCESS. Any other value is shown as a network
        // error, and nothing is cached.
        NET_ERROR error = (NET_ERROR)pRe.retcode;
        if (error == NET_ERROR.ERR_SUCCESS)
        {
            if(UEGlobal.GetPlayerInfoCache() != null)
                UEGlobal.GetPlayerInfoCache().CachePlayerInfo(pRe);
        }
        else
        {
            UEGlobal.NotifyNetError(error, false);
        }

        return 0;
    }

    static public int On_Protocol_PlayerChangeLine_Re(Protocol protocol)
    {
        PlayerChangeLine_Re pPlayerChangeLine_Re = protocol as PlayerChangeLine_Re;

        UEHostPlayer pHostPlayer = UEGlobal.GetHostPlayer();
        // A retcode of 0 means the line change succeeded. Any other value takes the failure
        // branch.
        if (pPlayerChangeLine_Re.retcode == 0)// 变线成功
        {
            // The current line id and the CHANGE_LINE loading type are set before the instance
            // jump, so the load that follows sees the new line.
            UEGlobal.GetServerListMan().CurLineID = pPlayerChangeLine_Re.line_id;
            UEGlobal.GetGame().LoadType = UEGame.LOADING_TYPE.CHANGE_LINE;
            // The arrival position is copied out of the message here, because it is applied to the
            // host only after the jump and the platform cleanup.
            Vector3 vPos = new Vector3(pPlayerChangeLine_Re.world_pos.x, pPlayerChangeLine_Re.world_pos.y, pPlayerChangeLine_Re.world_pos.z);
            UEGlobal.GetGameRun().JumpToInstance(pPlayerChangeLine_Re.world_tid);

            // Platform info is cleared only when the target world is a dungeon instance or a map
            // flagged as needing the clear. Other worlds keep it.
            if (UEPlayerUtil.IsDungeonInstanceId(pPlayerChangeLine_Re.world_tid)
                || UEPlayerUtil.IsSpecialMapNeedToClearPlatformInfoOnJumpTo(pPlayerChangeLine_Re.world_tid))
            {
                UEGlobal.ClearAllPlatformInfo();
            }
            if (pHostPlayer != null)
            {
                // Host updates run in a fixed order: reset the sanctuary, notify the host of the
                // line change, then place it at the new position. The host keeps its current
                // direction, and the final argument is true.
                pHostPlayer.ResetSanctuary();
                pHostPlayer.OnPlayerChangeLine_Re();
                pHostPlayer.OnResetHostPosDir(vPos, pHostPlayer.GetDir(), true);
            }
        }
        else// 变线失败
        {
            if (pHostPlayer != null)
            {
                // On failure, the only change is clearing the host's transporting flag. Line id
                // and loading type stay untouched.
                pHostPlayer.SetTransporting(false);
            }
        }
        return 0;
    }

    static public int On_Protocol_HostRename_Re(Protocol protocol)
    {
        RenameRole_Re pRe = protocol as RenameRole_Re;
        // Any nonzero retcode shows the matching network error text as an error notice, and no
        // state changes.
        if (pRe.retcode != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)pRe.retcode), DlgTipMan.MessageType.ERROR);
        }
        else if (pRe.roleid == UEGlobal.GetHostPlayerID())
        {
            UEGameRun pGameRun = UEGlobal.GetGameRun();
            if (pGameRun != null)
            {
                // The selected role record keeps the raw name value. Its rename counter goes up by
                // one, so a first rename takes rename_time from 0 to 1.
                pGameRun.SelRoleInfo.name = pRe.new_name;
                ++pGameRun.SelRoleInfo.rename_time;

                // With a channel SDK in use, the SDK is told about the changed role info. It gets
                // the id, decoded name, level and league id, with two empty strings.
                if (UEGlobal.IsUseChannelSDK())
                {
                    SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.INFO_CHANGE,
                                                    pGameRun.SelRoleInfo.id,
                                                    pGameRun.SelRoleInfo.name.UnmarshalString(),
                                                    pGameRun.SelRoleInfo.level,
                                                    pGameRun.SelRoleInfo.league_id,
                                                    string.Empty,
                                                    string.Empty);
                }
                
            }

            UEHostPlayer pPlayer = UEGlobal.GetHostPlayer();
            if (pPlayer != null)
            {
                // The host player gets the name decoded as Unicode. Its own RenameTime also goes
                // up by one, kept in step with the selected role record above.
                pPlayer.Name = pRe.new_name.getString("UNICODE");
                pPlayer.RenameTime += 1;
                // The role's login record is looked up by CID. The local notify entry is then
                // re-added with the new name and the original creation time. If no record is
                // found, this step is skipped.
                LANRAREL.Rpcdata.NetRoleInfo netRole = UELogin.Get().GetRoleInfo(pPlayer.CID);
                if (netRole != null)
                {
                    UELocalNotify.Get().AddRoleCreateTimeInfo(pPlayer.CID, pPlayer.Name, netRole.create_time);
                }
               
            }

            // Both rename dialogs are closed once the rename succeeds. Either may be absent, so
            // each is checked separately.
            DlgHostRename pRenameDlg = UEGlobal.GetUIMan().GetDialog<DlgHostRename>();
            if (pRenameDlg != null)
            {
                pRenameDlg.Close();
            }

            DlgChangeName _DlgChangeName = UEGlobal.GetUIMan().GetDialog<DlgChangeName>();
            if (_DlgChangeName != null)
            {
                _DlgChangeName.Close();
            }
        }

        return 0;
    }

    public static int On_Protocol_GetGameConfig_Re(Protocol protocol)
    {
        GetGameConfig_Re protocol_cfg = protocol as GetGameConfig_Re;
        // Only a non-null config with at least one entry is unmarshalled. Null or empty configs
        // take the else branch.
        if (protocol_cfg.game_config != null && protocol_cfg.game_config.size() > 0)
        {
            try
            {
                // If unmarshalling throws, the catch below restores default game configs and calls
                // SetDefaultState(false), so a bad payload never leaves a partly applied config.
                UEGlobal.GetConfig().UnMarshalGameConfig(protocol_cfg.game_config);
                //Auto login  Show Page Notice
                if (UEDistrictConf.IsSouthEastMobileControl())
                {
                    // The notice page opens only when all of these hold: notice pages exist, the
                    // always-pop setting is on, the server is not central, and the host is not in
                    // the chaos maze map. Otherwise a log line is written instead.
                    if (null != SDKMan.GetInstance().NoticePage && SDKMan.GetInstance().NoticePage.Count > 0 &&
                        UEPageNoticeUtil.IsAlwaysPopPageNotice() && !UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
                        UEGlobal.GetUIMan().OpenDialog<DlgLineNoticePage>(false);
                    else
                        UELogMan.LogMsg("cant show DlgLineNoticePage is the same day!");
                }
            }
            catch (Exception)
            {
                BelraVex.UELogMan.LogError("Game Setting UnMarshall Error!");
                UEGlobal.GetConfig().DefaultGameConfigs();
                UEGlobal.GetConfig().SetDefaultState(false);
            }
        }
        else
        {
            // DataReady is set only on this branch, when the config is null or empty. The
            // unmarshal path above leaves it unchanged.
            UEWorldEvent.EventRecord.DataReady = true;
            // nothing change
            if (protocol_cfg.game_config != null && protocol_cfg.game_config.size() == 0)
            {
                // A non-null but empty config means nothing changed. It still calls
                // SetDefaultState(false), while a null config does not.
                UEGlobal.GetConfig().SetDefaultState(false);
            }
        }
        return 0;
    }

    public static int On_PROTOCOL_GETENEMYLIST_RE(Protocol protocol)
    {
        GetEnemyList_Re pProtocol = protocol as GetEnemyList_Re;
        // Only a non-null response with retcode 0 is used. Anything else leaves the enemy list and
        // dialogs untouched.
        if (pProtocol != null && pProtocol.retcode == 0)
        {
            DlgMap dialog_map = UEGlobal.GetUIMan().GetDialog<DlgMap>();
            // The map refreshes its enemies only while it is shown. The friend manager and both
            // chat dialogs are updated whenever they exist.
            if (dialog_map != null && dialog_map.IsShow())
            {
                dialog_map.RefreshEnemy(pProtocol.value);
            }

            UEFriendMan pFriendMan = UEGlobal.GetFriendMan();
            if (pFriendMan != null)
            {
                // The friend manager's enemy list is reset from the same value passed to the map,
                // so the two stay consistent.
                pFriendMan.ResetEnemyList(pProtocol.value);
            }

            DlgChatFriend dialog_friend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (dialog_friend != null)
            {
                dialog_friend.UpdateView();
            }

            DlgChatFoe dlg_foe = UEGlobal.GetUIMan().GetDialog<DlgChatFoe>();
            if (dlg_foe != null)
            {
                dlg_foe.UpdateView();
            }
        }
        return 0;
    }

    private static int On_Protocol_QueryNewNotify_Re(Protocol protocol)
    {
        QueryNewNotify_Re pProtocol = protocol as QueryNewNotify_Re;
        // A bitwise test: the chat flag is raised only when the FRIEND_CHAT_MSG bit is set in the
        // flag field. Other bits are ignored.
        if ((pProtocol != null) && (NEW_NOTIFY_FLAG.FRIEND_CHAT_MSG & pProtocol.flag) > 0)
        {
            UEChatMan pChatMan = UEGlobal.GetChatMan();
            if (pChatMan != null)
            {
                pChatMan.HaveNewMsg = true;
            }
        }

        return 0;
    }

    private static int On_Protocol_QueryPVPTopSpec_Re(Protocol protocol)
    {
        GetPvpTopSpec_Re pProtocol = protocol as GetPvpTopSpec_Re;
        // Challenge player data is passed on only when the arena dialog exists. Otherwise the
        // response is dropped.
        if (pProtocol == null) return 0;

        DlgArenaOffLine _DlgArenaOffLine = UEGlobal.GetUIMan().GetDialog<DlgArenaOffLine>();
        if (_DlgArenaOffLine != null)
        {
            _DlgArenaOffLine.RefreshChallengePlayers(pProtocol);
        }

        return 0;
    }

    private static int On_Protocol_PVP_COMBAT_LOG_RE(Protocol protocol)
    {
        GetPvpladderRecord_Re pProtocol = protocol as GetPvpladderRecord_Re;
        // The combat log response is handed whole to the combat log dialog, if one exists.
        if (pProtocol == null) return 0;

        DlgArenaCombatLog _DlgArenaCombatLog = UEGlobal.GetUIMan().GetDialog<DlgArenaCombatLog>();
        if (_DlgArenaCombatLog != null)
        {
            _DlgArenaCombatLog.RefreshUI(pProtocol);
        }

        return 0;
    }

    private static int On_Protocol_RANKLIST_CONTENT_RE(Protocol protocol)
    {
        GetIntimeTop_Re pProtocol = protocol as GetIntimeTop_Re;
        // The rank table id decides which ranking dialogs receive the data. Each dialog is updated
        // only if the UI manager has it, and an unlisted id reaches no dialog.
        if (pProtocol != null)
        {
            // This separate check runs before the else-if chain. Tid 8001 therefore feeds both the
            // arena rankings dialog here and the arena player rank dialog just below.
            if(pProtocol.tid == 8001)
            {
                DlgArenaRankings _DlgArenaRankings = UEGlobal.GetUIMan().GetDialog<DlgArenaRankings>();
                if (_DlgArenaRankings != null)
                {
                    _DlgArenaRankings.HandleRankingData(pProtocol);
                }
            }

            // The chain below picks at most one branch, tested top to bottom. For example, tid
            // 2003 matches the fight point branch and stops there.
            if (pProtocol.tid == 8001)
            {
                DlgRankPlayerArena _DlgRankPlayerArena = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerArena>();
                if (_DlgRankPlayerArena != null)
                {
                    _DlgRankPlayerArena.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2002 || pProtocol.tid == 2003 || pProtocol.tid == 2004)
            {
                DlgRankPlayerFightPoint _DlgRankPlayerFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerFightPoint>();
                if (_DlgRankPlayerFightPoint != null)
                {
                    _DlgRankPlayerFightPoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2005)
            {
                DlgRankMountFightPoint _DlgRankMountFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankMountFightPoint>();
                if (_DlgRankMountFightPoint != null)
                {
                    _DlgRankMountFightPoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2006)
            {
                DlgRankWingFightPoint _DlgRankWingFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankWingFightPoint>();
                if (_DlgRankWingFightPoint != null)
                {
                    _DlgRankWingFightPoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2007)
            {
                DlgRankServentFightPoint _DlgRankServentFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankServentFightPoint>();
                if (_DlgRankServentFightPoint != null)
                {
                    _DlgRankServentFightPoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2101)
            {
                DlgRankLeague _DlgRankLeague = UEGlobal.GetUIMan().GetDialog<DlgRankLeague>();
                if (_DlgRankLeague != null)
                {
                    _DlgRankLeague.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2012)
            {
                DlgRankBadmen _DlgRankBadmen = UEGlobal.GetUIMan().GetDialog<DlgRankBadmen>();
                if (_DlgRankBadmen != null)
                {
                    _DlgRankBadmen.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2013)
            {
                DlgRankFlower _DlgRankFlower = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
                if (_DlgRankFlower != null)
                {
                    _DlgRankFlower.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2008 || pProtocol.tid == 2009 || pProtocol.tid == 2010 || pProtocol.tid == 2011 || pProtocol.tid == 2016 || pProtocol.tid == 2024)
            {
                DlgRankOccupationLevel _DlgRankOccupationLevel = UEGlobal.GetUIMan().GetDialog<DlgRankOccupationLevel>();
                if (_DlgRankOccupationLevel != null)
                {
                    _DlgRankOccupationLevel.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2001)
            {
                DlgRankPlayerlevel _DlgRankPlayerlevel = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerlevel>();
                if (_DlgRankPlayerlevel != null)
                {
                    _DlgRankPlayerlevel.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 8002)
            {
                DlgRank3V3 _DlgRank3V3 = UEGlobal.GetUIMan().GetDialog<DlgRank3V3>();
                if (_DlgRank3V3 != null)
                {
                    _DlgRank3V3.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 13 || pProtocol.tid == 6013)
            {
                DlgRankFlower _DlgRankFlower = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
                if (_DlgRankFlower != null)
                {
                    _DlgRankFlower.HandleRankingData(pProtocol);
                }
              // SetTopRankData runs even when the flower dialog is absent.
              UEChatMan.SetTopRankData(pProtocol);
            }
            else if (pProtocol.tid == 2014)
            {
                DlgRankAchievement _DlgRankAchievement = UEGlobal.GetUIMan().GetDialog<DlgRankAchievement>();
                if (_DlgRankAchievement != null)
                {
                    _DlgRankAchievement.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2015)
            {
                DlgRankPretige _DlgRankPretige = UEGlobal.GetUIMan().GetDialog<DlgRankPretige>();
                if (_DlgRankPretige != null)
                {
                    _DlgRankPretige.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 102 || pProtocol.tid == 103)
            {
                DlgRankCampLeague _DlgRankCampLeague = UEGlobal.GetUIMan().GetDialog<DlgRankCampLeague>();
                if (_DlgRankCampLeague != null)
                {
                    _DlgRankCampLeague.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2017)
            {
                DlgRankHomePoint _DlgRankHomePoint = UEGlobal.GetUIMan().GetDialog<DlgRankHomePoint>();
                if (_DlgRankHomePoint != null)
                {
                    _DlgRankHomePoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2018)
            {
                DlgRankCampPersonal _DlgRankCampPersonal = UEGlobal.GetUIMan().GetDialog<DlgRankCampPersonal>();
                if (_DlgRankCampPersonal != null)
                {
                    _DlgRankCampPersonal.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid >= 19 && pProtocol.tid <= 25)
            {
                DlgRankHundredTower _DlgRankHundredTower = UEGlobal.GetUIMan().GetDialog<DlgRankHundredTower>();
                if (_DlgRankHundredTower != null)
                {
                    _DlgRankHundredTower.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2026)
            {
                DlgRankHorcruxFightPoint _DlgRankHorcruxFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankHorcruxFightPoint>();
                if (_DlgRankHorcruxFightPoint != null)
                {
                    _DlgRankHorcruxFightPoint.HandleRankingData(pProtocol);
                }
            }
            else if (pProtocol.tid == 2027)
            {
                DlgRankMilitaryTitleFightPoint _DlgRankMilitaryTitleFightPoint = UEGlobal.GetUIMan().GetDialog<DlgRankMilitaryTitleFightPoint>();
                if (_DlgRankMilitaryTitleFightPoint != null)
                {
                    _DlgRankMilitaryTitleFightPoint.HandleRankingData(pProtocol);
                }
            }
        }

        return 0;
        }

    /// <summary>
    /// Ping content is accepted and ignored.
    /// </summary>
    private static int On_Protocol_PING_CONTENT(Protocol protocol)
    {
        return 0;
    }

    static private int On_Protocol_FunctionSwitchNotify(Protocol protocol)
    {
        FunctionSwitchNotify pNotify = protocol as FunctionSwitchNotify;
        // The mask from the message replaces the whole 64-bit function mask rather than merging
        // with it.
        UEFunctionSwtich.Get().FuncMask = (UInt64)pNotify.func_mask;

        return 0;
    }

    static private int On_Protocol_AnnounceForbidInfo(Protocol pProtocol)
    {
        // The message carries one role forbid record. Its type, reason, duration and creation time
        // build the message shown to the player.
        AnnounceForbidInfo pProwf = (AnnounceForbidInfo)pProtocol;
        LANRAREL.Rpcdata.RoleForbid forbid = pProwf.forbid;
        
        // -success to bind account
        if (forbid.type == (int)LANRAREL.Forbid.FORBID_TYPE.FBD_FORBID_BIND_CHECK_FAIL) 
            return 0;

        // Stays true for every forbid type except FBD_FORBID_TALK, and decides the outcome below.
        // When it is true the session is closed; when it is false (talk bans) only a notice is
        // shown.
        bool talk_forbid = true;
        string text_type = string.Empty;
        // Only four forbid types get a label. Any other type, apart from the one skipped above,
        // leaves the label empty, and the text then begins with a bare comma.
        switch ((LANRAREL.Forbid.FORBID_TYPE)forbid.type)
        {
            case LANRAREL.Forbid.FORBID_TYPE.FBD_FORBID_LOGIN: 
                text_type = UEGlobal.GetString("FORBID_LOGIN");
                break;
            case LANRAREL.Forbid.FORBID_TYPE.FBD_FORBID_TALK: 
                talk_forbid = false;
                text_type = UEGlobal.GetString("FORBID_TALK");
                break;
            case LANRAREL.Forbid.FORBID_TYPE.FBD_FORBID_TRADE: 
                text_type = UEGlobal.GetString("FORBID_TRADE");
                break;
            case LANRAREL.Forbid.FORBID_TYPE.FBD_FORBID_SELL: 
                text_type = UEGlobal.GetString("FORBID_SELL");
                break;
        }
        string forbid_type = text_type + ",";

        string forbid_reason = string.Empty;
        // The reason part is added only when the reason field is non-empty. It is formatted into
        // the FORBID_REASON string with a trailing comma.
        if (forbid.reason.size() != 0)
        {
            string reason = forbid.reason.UnmarshalString();
            forbid_reason = string.Format(UEGlobal.GetString("FORBID_REASON"), reason) + ",";
        }

        int now_time = UEGlobal.GetGame().GetServGMTTime();
        // Remaining seconds equal the forbid duration minus the time elapsed since creation,
        // measured against the server clock.
        int left_time = forbid.time - (now_time - forbid.create_time);
        // Seconds are rounded up to whole minutes. For example, a duration of 3600 created 100
        // seconds ago leaves 3500, and (3500+59)/60 gives 59. Leaving 61 seconds gives 2, and 0 or
        // less gives 0.
        string forbid_time = string.Format(UEGlobal.GetString("FORBID_TIME"), (left_time + 59) / 60);

        text_type = forbid_type + forbid_reason + forbid_time;

        // A talk ban shows the composed text as an error notice and keeps the connection open.
        if (!talk_forbid)
        {
            UEGlobal.ShowNotify(text_type, DlgTipMan.MessageType.ERROR);
            return 0;
        }

        {
            // Other bans close the session first, then show a modal OK box. The captured session
            // is reused in its callback, which returns to login whichever button is pressed.
            UESession session = UEGlobal.GetSession();
            if (session != null) session.Close();
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, text_type, string.Empty,
                delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
                {
                    if (session != null)
                    {
                        session.DoBackToLogin();
                    }
                }, null, null, null, false, true);
        }        

        return 0;
    }

    static private int On_Protocol_ChargeAwardNotify(Protocol protocol)
    {
        // The award list becomes an array of the same length. Entries that are not ChargeAwardInfo
        // stay null in their slots.
        ChargeAwardNotify _Payout = (ChargeAwardNotify)protocol;
        if (_Payout != null && _Payout.award != null)
        {
            UEWelfareActivity.ServerDataInfo[] infos = new UEWelfareActivity.ServerDataInfo[_Payout.award.Count];
            for (int i = 0; i < _Payout.award.Count; ++i) 
            {
                LANRAREL.Rpcdata.ChargeAwardInfo awardInfo = _Payout.award[i] as LANRAREL.Rpcdata.ChargeAwardInfo;
                if (awardInfo != null)
                {   
                    // Each field is copied across unchanged, apart from the tid cast to uint and
                    // the fixed qualification.
                    infos[i] = new UEWelfareActivity.ServerDataInfo();
                    infos[i].tid = (uint)awardInfo.tid;
                    infos[i].award_qualification = 1;//old server not use qualification set 1
                    infos[i].award_value = awardInfo.award_value;
                    infos[i].award_idx = awardInfo.award_idx;
                    infos[i].award_mask = awardInfo.award_mask;
                    infos[i].last_award_time = awardInfo.last_award_time;
                    infos[i].award_cur_finish_state = awardInfo.award_cur_finish_state;
                }

            }

            // The welfare manager is notified only when there is at least one slot and the manager
            // exists. It is called with true and false around the array.
            if (infos.Length > 0 && UEGlobal.GetWelfareMan() != null)
                UEGlobal.GetWelfareMan().OnReceiveServerData(true, infos, false);

          
        }
        return 0;
    }
    
    static private int On_Protocol_SendFlowers_Re(Protocol protocol)
    {
        SendFlowers_Re pRe = (SendFlowers_Re)protocol;
        NET_ERROR error = (NET_ERROR)pRe.retcode;
        // A failed send shows only the network error. The dialogs below are left as they were.
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, false);
        }
        else
        {
            // The receiver's name is decoded once and reused, together with the flower count, in
            // the success text.
            string name = pRe.name.UnmarshalString();
            int flowerNum = pRe.send_flowers;

            DlgFlowerGive pGiveDlg = UEGlobal.GetUIMan().GetDialog<DlgFlowerGive>();
            if (pGiveDlg != null)
            {
                pGiveDlg.PlaySuccessTween();
            }

            // The tip dialog is opened, not just looked up, so the money and flower tips appear
            // even if it was closed.
            DlgTipMan pTip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
            if (pTip != null)
            {
                pTip.ShowMoneyTip(pRe.money);
                pTip.ShowFlowerTip(string.Format(UEGlobal.GetString("SEND_FLOWER_SUCCESS"), name, flowerNum));
            }

            DlgRankFlower pFlowerDlg = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
            if (pFlowerDlg != null)
            {
                // The flower rank dialog re-requests its current page, so a new response later
                // refreshes the standings.
                pFlowerDlg.RequestCurPageData();
            }
        }

        return 0;
    }

    static private int On_Protocol_GetSpreadInfo_Re(Protocol protocol)
    {
        GetSpreadInfo_Re pRe = (GetSpreadInfo_Re)protocol;
        NET_ERROR error = (NET_ERROR)pRe.retcode;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, false);
        }
        else
        {
            // Update Local Data...
            UeHostSpread pHs = UEGlobal.GetSpreadInfo();
            if(pHs != null)
            {
                // Local spread data is updated from the info and the online member list before
                // either dialog redraws, so both dialogs read the new values.
                pHs.UpdateInfo(pRe.info, pRe.online_members);
            }

            // Update UI...
            DlgGeneralizeBind pDlgBind = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeBind>();
            if (pDlgBind != null)
            {
                pDlgBind.UpdateUI();
            }
            DlgGeneralize pDlg = UEGlobal.GetUIMan().GetDialog<DlgGeneralize>();
            if (pDlg != null)
            {
                pDlg.UpdateUI();
            }
        }

        return 0;
    }

    static private int On_Protocol_GetLineShopOrderID_Re(Protocol protocol)
    {
        // Every step of this handler logs through LogError, including the entry and success paths,
        // not only real errors.
        UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re!!");
        GetLineShopOrderID_Re pRe = (GetLineShopOrderID_Re)protocol;
        NET_ERROR error = (NET_ERROR)pRe.retcode;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! error: " + error);
            UEGlobal.NotifyNetError(error, false);
        }
        else
        {
            if (null != SDKMan.GetInstance())
            {
                UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! SDKMan.GetInstance().DoPurchase: " + error
                    + " goodsid: " + pRe.goods_id.UnmarshalString()
                    + " shopid: " + pRe.order_id.UnmarshalStringByUTF8());

                // The goods id uses UnmarshalString while the order id is decoded as UTF-8. Both
                // are passed to the SDK purchase call. With no SDK instance, the order is only
                // logged.
                SDKMan.GetInstance().DoPurchase(pRe.goods_id.UnmarshalString(), pRe.order_id.UnmarshalStringByUTF8());
            }
            else 
            {
                BelraVex.UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! SDKMan.GetInstance() == null: " + error);   
            }

          
        }

        return 0;
    }

    static private int On_Protocol_GetRandomRolename_Re(Protocol protocol)
    {
        GetRandomRoleName_Re pRe = protocol as GetRandomRoleName_Re;
        // The cached name queue is replaced by this response. An existing queue is cleared and a
        // missing one is created, so older names never survive.
        UEGame pGame = UEGlobal.GetGame();
        if (pGame != null)
        {
            if (pGame.CacheRoleName != null)
                pGame.CacheRoleName.Clear();
            
            if(pGame.CacheRoleName == null)
                pGame.CacheRoleName = new Queue<string>();

            // Names are enqueued in the order received, each decoded as Unicode, so dequeuing
            // returns them first to last.
            for (int i = 0; i < pRe.names.Count; i++)
            {
                LANRAREL.Rpcdata.RandomRoleName _sElement = (LANRAREL.Rpcdata.RandomRoleName)pRe.names[i];
                pGame.CacheRoleName.Enqueue(_sElement.name.getString("UNICODE"));
                
            }
        }
        return 0;
    }

    #endregion

    /// <summary>
    /// Binds every handler in this class to its protocol type. A null handler registers nothing.
    /// </summary>
    static public void RegisterPrtclMisc(LANRAREL.ProtocolHandler handler)
    {
        if (handler == null) return;

        // Each registration wraps the delegate in a HandlerStub with a priority. Error info,
        // function switch and forbid info use HP_NETWORKLAYER; every other message uses
        // HP_DEFAULT.
        handler.RegisterHandler(
                (Int32)ProtocolType.USTATUS_ERRORINFO,
                new HandlerStub(new PrtclHandler(On_Protocol_ErrorInfo), (Int32)UENetDef.HANDLERPRIORITY.HP_NETWORKLAYER)
                );
        handler.RegisterHandler(
                (Int32)ProtocolType.P_PLAYERLOGOUT,
                new HandlerStub(new PrtclHandler(On_Protocol_PlayerLogout), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
                );
        // 获取角色基本信息回应
        handler.RegisterHandler(
            (Int32)ProtocolType.P_PLAYER_BASE_INFO_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_PlayerBaseInfo_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
            );
        // 获取角色简要信息回应
        handler.RegisterHandler(
            (Int32)ProtocolType.P_PLAYER_BRIEF_INFO_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_PlayerBriefInfo_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
            );
        handler.RegisterHandler(
            (Int32)ProtocolType.P_PLAYER_CHANGE_LINE_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_PlayerChangeLine_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
            );
        handler.RegisterHandler(
            (Int32)ProtocolType.P_RENAME_ROLE_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_HostRename_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
            );
        handler.RegisterHandler(
            (Int32)ProtocolType.P_GETGAMECONFIG_RE, 
            new HandlerStub(new PrtclHandler(On_Protocol_GetGameConfig_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT)
            );

        handler.RegisterHandler(
            (Int32)ProtocolType.P_GETENEMYLIST_RE,
            new HandlerStub(new PrtclHandler(On_PROTOCOL_GETENEMYLIST_RE), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT));
        handler.RegisterHandler(
            (Int32)ProtocolType.QUERY_NEW_NOTIFY_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_QueryNewNotify_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        // PVP  获取顶级玩家
        handler.RegisterHandler(
            (Int32)ProtocolType.P_GET_PVP_TOPSPEC_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_QueryPVPTopSpec_Re), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        // PVPLADDER  获取对战日志 
        handler.RegisterHandler(
            (Int32)ProtocolType.PVP_COMBAT_LOG_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_PVP_COMBAT_LOG_RE), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        // 获取排行榜
        handler.RegisterHandler(
            (Int32)ProtocolType.RANK_LIST_CONTENT_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_RANKLIST_CONTENT_RE), (Int32)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        handler.RegisterHandler(
            (Int32)ProtocolType.FUNCTION_SWITCH_NOTIFY,
            new HandlerStub(new PrtclHandler(On_Protocol_FunctionSwitchNotify), (Int32)UENetDef.HANDLERPRIORITY.HP_NETWORKLAYER));

        handler.RegisterHandler(
            (int)ProtocolType.ANNOUNCE_FORBID_INFO,
            new HandlerStub(new PrtclHandler(On_Protocol_AnnounceForbidInfo), (int)UENetDef.HANDLERPRIORITY.HP_NETWORKLAYER));

        handler.RegisterHandler(
            (int)ProtocolType.P_CHARGE_AWARD_NOTIFY,
            new HandlerStub(new PrtclHandler(On_Protocol_ChargeAwardNotify), (int)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        handler.RegisterHandler(
           (int)ProtocolType.P_SENDFLOWERS_RE,
           new HandlerStub(new PrtclHandler(On_Protocol_SendFlowers_Re), (int)UENetDef.HANDLERPRIORITY.HP_DEFAULT));

        // Get Spread Infomation Response
        handler.RegisterHandler(
            (int)ProtocolType.P_GET_SPREAD_INFO_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_GetSpreadInfo_Re), (int)UENetDef.HANDLERPRIORITY.HP_DEFAULT)); 
        
        //本服商城
        handler.RegisterHandler(
            (int)ProtocolType.P_LINE_GET_SHOPINFO_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_GetLineShopOrderID_Re), (int)UENetDef.HANDLERPRIORITY.HP_DEFAULT)); 

        handler.RegisterHandler(
            (int)ProtocolType.P_GET_RANDOM_NAME_RE,
            new HandlerStub(new PrtclHandler(On_Protocol_GetRandomRolename_Re), (int)UENetDef.HANDLERPRIORITY.HP_DEFAULT)); 
    }


}
