/*
 * Handles league-related server messages on the client. Each private static handler casts the
 * incoming LANRAREL.Protocol to its concrete reply or notify type, checks the session and usually
 * the retcode, and then updates the cached league data (UELeagueMan, UELeague, UELeagueDetail,
 * player objects). It then refreshes whichever league dialogs are open and often sends a Growthy
 * guild event. Many replies only trigger follow-up requests such as RequestLeagueMemberList or
 * RequestHostPlayerLeague, and the later replies fill in the data. RegisterPrtclLeague must run
 * once with the protocol handler so that each BID code reaches its handler.
 */
using UnityEngine;
using LANRAREL;
using LANRAREL.Rpcdata;

/// <summary>
/// Holds only static members and is never instantiated. The handlers are private, so the delegates
/// that RegisterPrtclLeague wraps in HandlerStub are their only entry point. Every handler returns
/// 1 when there is no session and 0 otherwise. The one exception is On_Protocol_NotifyLeagueInvite,
/// which returns 3 for a blacklisted inviter.
/// </summary>
public class UEPrtclLeague
{
    //*****************************************
    //								     创建家族
    //*****************************************
    static int On_Protocol_CreateLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to a create-league request. Every handler in this class starts with this guard and
        // returns 1 before touching the packet, so nothing is cast or read while no session
        // exists.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        // This is a direct cast rather than 'as', so it throws if the packet is not a
        // CreateLeague_Re. It relies on RegisterPrtclLeague pairing BID_CREATELEAGUE_RE with this
        // method.
        CreateLeague_Re p = (CreateLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        // Any non-success retcode is reported through NotifyNetError and still returns 0. The
        // error counts as handled, and no league state is changed.
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        // A successful reply without league_info ends silently, with no success notice and no
        // state change.
        if (p.league_info != null)
        {
            UEHostUser hostUser = UEGlobal.GetHostUser();
            if (hostUser == null)
            {
                return 0;
            }
            // The success notice appears only after the host user check passes. If GetHostUser
            // returns null, the method returns 0 without showing anything.
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_CREATE_SUCCES"), DlgTipMan.MessageType.SPECIAL);

            //清空原来的家族数据
            hostUser.LeagueMan.OnLeagueDataReceived(p.league_info);
            // The creator is set as chairman locally. This happens before the league lookup, so
            // the caste is assigned even if GetLeague later returns null and the rest of this
            // block is skipped.
            UEGlobal.GetHostPlayer().LeagueCaste = LEAGUE_CASTES.CASTE_CHAIRMAN;
            // The league is read back by id right after OnLeagueDataReceived has stored the new
            // data. If the manager did not keep the entry, the player is not attached and the
            // dialogs are not swapped.
            UELeague league = hostUser.LeagueMan.GetLeague(p.league_info.league_id);
            if (league!=null)
            {
                
                // The league is attached to the host player before the basic info is requested
                // again. RequestHostPlayerLeague is only a request; its reply later passes through
                // On_Protocol_LeagueGet_Re, which overwrites this local state with the server's
                // full data.
                UEGlobal.GetHostPlayer().SetLeague(league);
                if (UEGlobal.GetLeagueMan() != null)
                {
                    UEGlobal.GetLeagueMan().RequestHostPlayerLeague();//重新请求一次家族基本信息
                }
                // Closes the create dialog and opens the main league dialog in its place. This
                // swap happens only when the league was found in the cache.
                UEGlobal.GetUIMan().CloseDialog<DlgLeagueCreate>();
                UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(false);
                // Reports a CREATE guild event using the id and level read from the cached league
                // at this moment.
                UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CREATE, league.GetId(), league.GetLevel());
            }
        }
        return 0;
    }
    //*****************************************
    //								    查看家族详细信息
    //*****************************************
    static int On_Protocol_LeagueGet_Re(LANRAREL.Protocol protocol)
    {
        // Reply carrying the host player's full league data. A league_id of 0 stands for "no
        // league" throughout this method.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueGet_Re p = (LeagueGet_Re)protocol;
        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            // On failure, the error is shown only when the packet still names a league. A failed
            // lookup for a player without a league (id 0) stays silent.
            if (p.league_info.league_id != 0)
            {
                UEGlobal.NotifyNetError(retCode);
            }
            return 0;
        }
        // A successful reply with id 0 means the player has no league. The method returns before
        // any cache, dialog or manager is touched.
        if (p.league_info.league_id == 0)
            return 0;

        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser == null)
        {
            return 0;
        }

        // The league manager is required because the league is read back through
        // UEGlobal.GetLeagueMan after being stored through hostUser.LeagueMan.
        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }
        //更新家族信息
        hostUser.LeagueMan.OnLeagueDataReceived(p.league_info);
        // GetLeague is expected to find the entry that OnLeagueDataReceived just stored for this
        // id. The next line calls SetHostInfo on the result without a null check.
        UELeague league = UEGlobal.GetLeagueMan().GetLeague(p.league_info.league_id);
        // Treats the first entry of members as the host's own member record. The 'as' cast yields
        // null when that entry is not a LeagueMemberInfo.
        league.SetHostInfo(p.league_info.members[0] as LeagueMemberInfo);
        // Only after the cache holds full data is the league attached to the host player. This
        // ordering means SetLeague receives the updated object.
        UEGlobal.GetHostPlayer().SetLeague(league); //设置玩家家族信息

        // The boss and skill managers are optional. Each receives its part of league_info only
        // when it exists, and a missing one does not stop the rest of the update.
        if (UEGlobal.GetLeagueBossMan()!=null)
        {
            UEGlobal.GetLeagueBossMan().SetLeagueBossInfo(p.league_info.boss_infos);
        }

        //设置家族技能相关信息
        if (UEGlobal.GetSkillLeagueMan()!=null)
        {
            UEGlobal.GetSkillLeagueMan().SetLeagueSkillItemInfo(p.league_info.skill_info);
        }
        
        //请求一下申请列表数据
        UEGlobal.GetLeagueMan().RequestLeagueApplyList(0);

        //更新UI
        DlgLeague script = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
        // DlgLeague is refreshed last, after the cache, player, boss and skill data are set, so
        // SetData reads the new values. The apply-list request just before only sends a request
        // for page 0; its reply is handled by On_Protocol_GetLeagueApplyList_Re.
        if (script != null)
        {
            script.SetData();
        }

        return 0;
    }

    //*****************************************
    //								   得到家族列表
    //*****************************************
    static int On_Protocol_GetLeagueList_Re(LANRAREL.Protocol protocol)
    {
        // Reply to a paged league-list query. There is no retcode check; the only branch is on
        // whether any leagues came back.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        GetLeagueBasicInfoList_Re p = (GetLeagueBasicInfoList_Re)protocol;

        // An empty page shows the LEAGUE_NONE error notice and leaves the cache and every dialog
        // as they were. The join-or-create dialog therefore stays open.
        if (p.leagues.Count <= 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_NONE"), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgLeagueJoinOrCreate>();
            
            if (UEGlobal.GetHostUser() != null)
            {
                // The manager is cleared before this page is stored. The page number and total are
                // then set, and each entry is fed in, so the cache reflects the page that was just
                // received.
                UEGlobal.GetHostUser().LeagueMan.Clear();
                UEGlobal.GetHostUser().LeagueMan.PageNum = p.page_num;
                UEGlobal.GetHostUser().LeagueMan.PageTotal = p.page_total;
                for (int i = 0; i < p.leagues.Count; i++)
                {
                    // Each entry is cast with 'as'. An element that is not a LeagueBasicInfo
                    // reaches OnLeagueDataReceived as null.
                    UEGlobal.GetHostUser().LeagueMan.OnLeagueDataReceived(p.leagues[i] as LeagueBasicInfo);
                }
            }

            // Opens the join dialog, which is called only when at least one league came back. Init
            // receives the raw list and the paging values only if the dialog exists and reports
            // itself as shown.
            DlgLeagueJoin script = UEGlobal.GetUIMan().OpenDialog<DlgLeagueJoin>(false);

            if (script != null && script.IsShow())
            {
                script.Init(p.leagues, p.page_num, p.page_total);
            }
        }
        return 0;
    }

    //***********************************
    //         申请加入家族
    //***********************************
    static int On_Protocol_ApplyJoinLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to the host's application to join a league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        ApplyJoinLeague_Re p = (ApplyJoinLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        // The league name for the notice comes from the local cache. If the applied-to league is
        // not cached, no success notice is shown, but the create dialog is still closed below.
        UELeague theLeague = UEGlobal.GetLeagueMan().GetLeague(p.league_id);
        if (theLeague != null)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("LEAGUE_APPLY_SUCCESS"), theLeague.GetName()), DlgTipMan.MessageType.ERROR);
        }

        // The create dialog is closed after any successful application, whether or not the notice
        // was shown.
        DlgLeagueCreate dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueCreate>();

        if (dlg != null)
        {
            dlg.Close();
        }
        return 0;
    }


    //***********************************
    //         申请审核
    //***********************************
    static int On_Protocol_LeagueAuditApply_Re(LANRAREL.Protocol protocol)
    {
        // Reply to an officer approving or rejecting one applicant. The manager check comes before
        // the cast, so without a manager even errors go unreported.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        LeagueAuditApply_Re p = (LeagueAuditApply_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        // This error is tested before the generic success check because it needs extra work. The
        // server did not find the applicant, so the local apply list is stale and the page the
        // dialog shows is requested again.
        if (retCode == NET_ERROR.ERR_LEAGUE_ROLE_NOT_IN_APPLICANTS) // 申请列表里找不到需要审核的申请/本地列表还是旧的 
        {
            UEGlobal.NotifyNetError(retCode);
            DlgLeagueApplyList script = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
            if (script != null)
            {
                UEGlobal.GetLeagueMan().RequestLeagueApplyList(script.Page);
            }
            return 0;
        }

        if (retCode == NET_ERROR.ERR_SUCCESS)
        {
            // Any bAgree other than 1 counts as a refusal and only shows a notice.
            if (p.bAgree != 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_AUDIT_REFUSE"), DlgTipMan.MessageType.ERROR, false);
            }
            else
            {
                // On approval, the applicant's player object, if the client has one loaded, is set
                // to the reserve caste right away. The member list requested below brings the
                // authoritative state.
                UEPlayer player = UEGlobal.GetPlayer(p.apply_player_id, 0);
                if (player != null)
                {
                    player.LeagueCaste = LEAGUE_CASTES.CASTE_RESERVE;
                }
            }

            // Both outcomes refresh the same things. The current apply page is re-requested only
            // if that dialog exists, while member list page 0 is always requested.
            DlgLeagueApplyList script = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
            if (script != null)
            {
                UEGlobal.GetLeagueMan().RequestLeagueApplyList(script.Page);
            }
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(0);
        }
        else
        {
            UEGlobal.NotifyNetError(retCode);
        }

        return 0;
    }

    //***********************************
    //         有新的申请请求
    //***********************************
    static int On_Protocol_NewApplyJoinLeague_Re(LANRAREL.Protocol protocol)
    {
        // Notification that someone applied to the host's league. It only sets NewRequestJoin on
        // the host league and does nothing when the host has no league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        NewApplyJoinLeague p = (NewApplyJoinLeague)protocol;
        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            league.NewRequestJoin = true;
        }
        return 0;
    }

    //***********************************
    //         被踢出家族
    //***********************************
    static int On_Protocol_NotifyLeagueKickout(LANRAREL.Protocol protocol)
    {
        // Notification that a role was removed from the league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        NotifyLeagueKickout p = (NotifyLeagueKickout)protocol;

        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_EXPELED"), DlgTipMan.MessageType.ERROR, false);
        // The host league is read and the BANISHMENT event is sent before ClearPlayerLeague runs,
        // so the event uses the league id and level as they were before the clear.
        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.BANISHMENT, league.GetId(), league.GetLevel());
        }
        // Clears the league of whichever player object matches p.roleid. GetPlayer may return
        // null, and that null is passed straight to ClearPlayerLeague.
        UEPlayer player = UEGlobal.GetPlayer(p.roleid, 0);
        UELeagueUtils.ClearPlayerLeague(player);
        DlgLeagueMain dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (dlg != null)
        {
            // The main league dialog is closed only if it exists and is shown.
            if (dlg.IsShow())
            {
                dlg.Close();
            }
        }
        return 0;
    }

    //***********************************
    //       查看申请列表
    //***********************************
    static int On_Protocol_GetLeagueApplyList_Re(LANRAREL.Protocol protocol)
    {
        // Stores a page of applicants for the host's league and updates the red-point badge.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        UELeague leagueInfo = UEGlobal.GetHostLeague();
        // Per the inline note, an id of 0 means the player has left or holds no office. The method
        // then returns before the packet is even cast.
        if (leagueInfo == null || leagueInfo.mID == 0)//玩家已退出家族 或者不是家族司职人员
        {
            return 0;
        }

        GetLeagueApplyList_Re p = (GetLeagueApplyList_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        // A failed fetch is ignored silently, with no notice, and the cached list and paging stay
        // as they were.
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            return 0;
        }
        if (leagueInfo != null)
        {
            // The list, the current page and the total page count are stored together.
            // DlgLeagueApplyList.SetData then reads all three from the league.
            leagueInfo.GetDetail().SetLeagueApplyList(p.applyinfos);//更新家族申请列表
            leagueInfo.ApplyPageNow = p.page_num;
            leagueInfo.ApplyPageTotal = p.page_total;
        }
        DlgLeagueApplyList script = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
        if (script != null)
        {
            script.SetData();
        }

        // 显示Red Points
        if(UEGlobal.GetRedPointMan() != null)
        {
            // Whether the LeagueApply red point shows is decided by IsShowRedPointLeagueApply on
            // the league, after the new list has been stored.
            bool isShowRedPointLeagueApply = leagueInfo != null ? leagueInfo.IsShowRedPointLeagueApply() : false;
            UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.LeagueApply, isShowRedPointLeagueApply);
        }

        return 0;
    }

    //***********************************
    //        玩家申请的返回
    //***********************************
    static int On_Protocol_LeagueInvite_Re(LANRAREL.Protocol protocol)
    {
        // Reply to an invitation the host sent. Success only shows a notice; failure goes through
        // NotifyNetError.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueInvite_Re p = (LeagueInvite_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_INVITE_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
      
        return 0;
    }

    //***********************************
    //        加入家族请求的返回
    //***********************************
    static int On_Protocol_JoinLeagueResult(LANRAREL.Protocol protocol)
    {
        // Final answer to the host's join request. No retcode is read, and only bAgree == 1 counts
        // as accepted.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        JoinLeagueResult p = (JoinLeagueResult)protocol;

        if (p.bAgree == 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_SUCCESS"), DlgTipMan.MessageType.ERROR);
            // The join dialog is closed only if it is currently shown.
            DlgLeagueJoin script = UEGlobal.GetUIMan().GetDialog<DlgLeagueJoin>();
            if (script != null)
            {
                if (script.IsShow())
                {
                    script.Close();
                }
            }
            // The player matching p.roleid, if loaded, is marked as reserve caste locally. The
            // Growthy JOIN event uses whatever GetHostLeague returns at this point and is skipped
            // when it returns null.
            UEPlayer player = UEGlobal.GetPlayer(p.roleid, 0);
            if (player != null)
            {
                player.LeagueCaste = LEAGUE_CASTES.CASTE_RESERVE;
            }

            //发送打点事件
            UELeague league = UEGlobal.GetHostLeague();
            if (league != null)
            {
                UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.JOIN, league.GetId(), league.GetLevel());
            }
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_FAIL"), DlgTipMan.MessageType.ERROR);
        }

        return 0;
    }

    //***********************************
    //        被家族邀请
    //***********************************
    static int On_Protocol_NotifyLeagueInvite(LANRAREL.Protocol protocol)
    {
        // Incoming invitation to join a league. It is queued in the message center for the player
        // to answer.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        NotifyLeagueInvite p = (NotifyLeagueInvite)protocol;

        // Invitations from blacklisted roles return 3, which no other handler here uses. This
        // happens before any string is decoded, so the invite never reaches the message center.
        if (UEGlobal.IsInBlackList(p.inviter_id))
        {
            return 3;
        }

        // The inviter and league names are decoded with UnmarshalString for the description text.
        // info.Name is filled separately with getString("UNICODE") on the raw inviter name.
        string invitorName = UEDataUtil.UnmarshalString(p.inviter_name);
        string gName = UEDataUtil.UnmarshalString(p.league_name);
        string desc = string.Format(UEGlobal.GetString("LEAGUE_JOIN_NOTIFY"), invitorName, gName);
        UEMessageCenterMan.InviteInfo info = new UEMessageCenterMan.InviteInfo();
        info.Desc = desc;
        info.Roleid = p.inviter_id;
        info.Name = p.inviter_name.getString("UNICODE");
        info.Profession = p.inviter_prof;
        info.Level = p.inviter_level;
        // The whole packet is kept in InviteInfo.obj because AddRequestorCallback later casts it
        // back to NotifyLeagueInvite to read league_id and inviter_id.
        info.obj = p;
        info.time = UETimeUtil.GetTime();
        info.InvType = UEMessageCenterMan.InviteType.LeagueInvite;
        UEMessageCenterMan mc = UEGlobal.GetMessageCenter();
        // HaveRepeatInvite checks the formatted text together with the inviter id, so the same
        // invite arriving twice is queued only once. AddRequestorCallback runs when the player
        // answers.
        if (mc != null && !mc.HaveRepeatInvite(desc, info.Roleid))
        {
            mc.AddMessage(desc, UEMessageCenterMan.MessageType.Message, AddRequestorCallback, info);
        }

        return 0;
    }

    //***********************************
    //        同意邀请回调
    //***********************************
    static void AddRequestorCallback(bool b, object obj)
    {
        // 处理是否同意加入家族
        UEMessageCenterMan.InviteInfo inviteInfo = obj as UEMessageCenterMan.InviteInfo;
        // The player's answer to a queued league invite. b is the accept flag, forwarded unchanged
        // to RequestAgreeJoinLeague along with the league and inviter taken from the stored
        // packet. A callback object that is not an InviteInfo does nothing.
        if (inviteInfo != null)
        {
            LANRAREL.NotifyLeagueInvite p = (LANRAREL.NotifyLeagueInvite)inviteInfo.obj;
            if (UEGlobal.GetLeagueMan() != null)
            {
                UEGlobal.GetLeagueMan().RequestAgreeJoinLeague(p.league_id, p.inviter_id, b);
            }
        }
    }

    //***********************************
    //   同意加入家族的返回 
    //***********************************
    static int On_Protocol_AgreeJoinLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to accepting or declining an invite. agree == 1 means the join went through.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        AgreeJoinLeague_Re p = (AgreeJoinLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        if (p.agree == 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_SUCCESS"), DlgTipMan.MessageType.SUCCES);
            DlgLeagueJoin script = UEGlobal.GetUIMan().GetDialog<DlgLeagueJoin>();
            if (script != null)
            {
                // The member list is requested only inside this branch, when the join dialog
                // existed and was shown. Otherwise no member-list request is sent here.
                if (script.IsShow())
                {
                    script.Close();
                    if (UEGlobal.GetLeagueMan() != null)
                    {
                        UEGlobal.GetLeagueMan().RequestLeagueMemberList(0);//请求一次家族成员
                    }
                }
            }

            //发送打点事件
            UELeague league = UEGlobal.GetHostLeague();
            if (league != null)
            {
                UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.JOIN, league.GetId(), league.GetLevel());
            }
        }
        else if (p.roleid == UEGlobal.GetHostPlayer().CID)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_FAIL"), DlgTipMan.MessageType.ERROR);
        }

        return 0;
    }


    //***********************************
    //          辞职返回
    //***********************************
    static int On_Protocol_LeagueResign_Re(LANRAREL.Protocol protocol)
    {
        // Reply to a resignation from office. On success the role named by p.roleid drops to
        // CASTE_NONE both in the cached detail and in the open member dialog.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueResign_Re p = (LeagueResign_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            UELeagueDetail detail = league.GetDetail();
            if (detail != null)
            {
                // Updates the cache before the dialog, so OnCasteChanged runs after the detail
                // already holds CASTE_NONE.
                detail.SetCaste(p.roleid, (int)LEAGUE_CASTES.CASTE_NONE);
            }
        }

        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            script.OnCasteChanged(p.roleid, (int)LEAGUE_CASTES.CASTE_NONE);
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_RESIGN_SUCCESS"), DlgTipMan.MessageType.ERROR);
        return 0;
    }

    //***********************************
    //          退出家族返回
    //***********************************
    static int On_Protocol_WithdrawLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to the host leaving the league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        WithdrawLeague_Re p = (WithdrawLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        // The host player's league data is cleared and the main dialog closed before the notice
        // and the WITHDRAWAL event. The event is sent only if GetHostLeague still returns a league
        // after that clear.
        UELeagueUtils.ClearPlayerLeague(UEGlobal.GetHostPlayer());//清空玩家家族信息
        UEGlobal.GetUIMan().CloseDialog<DlgLeagueMain>();

        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_WITHDRAW_SUCCESS"), DlgTipMan.MessageType.ERROR);

        //发送打点事件
        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.WITHDRAWAL, league.GetId(), league.GetLevel());
        }
        return 0;
    }

    //***********************************
    //       增加家族员工
    //***********************************
    static int On_Protocol_LeagueAddMember(LANRAREL.Protocol protocol)
    {
        // Notification that a member joined. It needs both the host league and its detail, and
        // returns 0 quietly if either is missing.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return 0;
        }
        UELeagueDetail detail = league.GetDetail();
        if (detail == null)
        {
            return 0;
        }

        LeagueAddMember p = (LeagueAddMember)protocol;
        detail.AddMember(p.member_info);

        // Only a loaded other-player object is linked to the league; the host player goes through
        // GetHostPlayer elsewhere. The member dialog is then told about the new member.
        UEElsePlayer player = UEGlobal.GetElsePlayer(p.member_info.roleid, 0);
        if (player != null)
        {
            player.SetLeague(league);
        }

        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            script.OnMemberChanged(p.member_info);
        }
        return 0;
    }

    //***********************************
    //       更新家族员工
    //***********************************
    static int On_Protocol_LeagueSyncMember(LANRAREL.Protocol protocol)
    {
        // Notification that one member's data changed.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return 0;
        }
        UELeagueDetail detail = league.GetDetail();
        if (detail == null)
        {
            return 0;
        }

        LeagueSyncMember p = (LeagueSyncMember)protocol;
        detail.SyncMemberInfo(p.member_change_info);

        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            // The dialog receives the merged entry looked up by roleid after SyncMemberInfo, not
            // the partial change packet. This way it shows the complete record.
            script.OnMemberChanged(detail.GetLeagueMemberInfo(p.member_change_info.roleid));
        }

        return 0;
    }

    //***********************************
    //    获取家族简略信息的返回
    //***********************************
    static int On_Protocol_GetLeagueBriefInfo_Re(LANRAREL.Protocol protocol)
    {
        // Brief info about some league, passed straight to the manager. No retcode is read.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        GetLeagueBriefInfo_Re p = (GetLeagueBriefInfo_Re)protocol;
        if (UEGlobal.GetLeagueMan() != null)
        {
            UEGlobal.GetLeagueMan().OnLeagueDataReceived(p.league_info);
        }

        return 0;
    }

    //***********************************
    //       获取家族员工信息的返回
    //***********************************
    static int On_Protocol_GetLeagueMemberInfo_Re(LANRAREL.Protocol protocol)
    {
        // A page of member records for the host league. No retcode is read.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        GetLeagueMemberInfo_Re p = (GetLeagueMemberInfo_Re)protocol;

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            // The list and its paging are stored on the host league before both dialogs are
            // refreshed. With no host league, nothing is stored, but SetData still runs on any
            // open dialog.
            league.GetDetail().SetLeagueMemberList(p.members);
            league.MemberPageNow = p.page;
            league.MemberPageTotal = p.page_total;
        }

        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            script.SetData();
        }
        DlgLeague script_league = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
        if (script_league != null)
        {
            script_league.SetData();
        }
        return 0;
    }

    //***********************************
    //       家族广播
    //***********************************
    static int On_Protocol_LeagueBroadcast(LANRAREL.Protocol protocol)
    {
        // A league-wide broadcast. It is first turned into a league chat line, and then its
        // category decides which extra update runs.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        LeagueBroadcast p = (LeagueBroadcast)protocol;
        // The chat line is added only when FormatLeagueMessage returns a non-empty string.
        // Categories that reach the default branch also show that same string as a notice.
        string msg = UELeagueUtils.FormatLeagueMessage(p.msginfo);
        if (!string.IsNullOrEmpty(msg))
        {
            UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.LEAGUE);
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        LEAGUE_MESSAGE_CATEGORY category = (LEAGUE_MESSAGE_CATEGORY)p.msginfo.category;
        // The category-specific payload is read sequentially from msginfo.data. The leading int is
        // always read and discarded first, so the reads in each case start right after it.
        LANRAREL.Common.OctetsStream os = new LANRAREL.Common.OctetsStream(p.msginfo.data);
        int unknown = 0;
        os.unmarshal(ref unknown);

        switch (category)
        {
            // Joins by approval or automatic joins refresh the member list, which per the note
            // also updates the shown member count. The page comes from the open member dialog, or
            // page 0 when it is closed.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_JOINED_BY_REQUEST:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_AUTO_JOIN:
                {
                    //需要请求房员工列表，再刷新家族属性以显示家族员工数
                    DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
                    if (script != null)
                    {
                        UEGlobal.GetLeagueMan().RequestLeagueMemberList(script.Page);
                    }
                    else
                    {
                        UEGlobal.GetLeagueMan().RequestLeagueMemberList(0);
                    }
                }
                break;
            // If the create dialog is still shown when this message arrives, it is replaced by the
            // main league dialog.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_NEW_JOIN_REQUEST:
                {
                    DlgLeagueCreate dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueCreate>();
                    if (dlg != null)
                    {
                        if (dlg.IsShow())
                        {
                            dlg.Close();
                            UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(false);
                        }
                    }
                }
                break;
            // Reads one Octets value as the new announcement text. It is stored on the host's
            // league and also pushed into DlgLeague when that dialog is shown.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ANNOUNCEMENT:
                {
                    LANRAREL.Common.Octets cexo = os.unmarshal_Octets();
                    UELeague league = host.GetLeague();
                    if (league != null)
                    {
                        league.SetAnnounce_Inner((cexo.getString("UNICODE")));//设置新的家族声明
                    }
                    DlgLeague script = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
                    if (script != null)
                    {
                        if (script.IsShow())
                        {
                            script.SetAnnounce((cexo.getString("UNICODE")));
                        }
                    }
                }
                break;
            // These categories do nothing beyond the chat line added above.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISS_START:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECOVERED:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_SET_ACTIVITY:
                break;
            // The league was dismissed or recycled, so every local trace of it is removed. This
            // includes other members' player objects, the league's cached data, the host's own
            // link and the main dialog.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISSED:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECYCLE:
                {
                    //清空家族成员的家族数据
                    UELeague league = host.GetLeague();
                    if (league != null)
                    {
                        // Other members are cleared only when the league holds detailed data,
                        // since only then is the member list loaded. The host's CID is skipped
                        // here because the host is cleared separately after ClearData.
                        if (league.GetDataState() == UELeague.LeagueDataState.DATA_DETAILED)
                        {
                            if (league.GetDetail() != null)
                            {
                                for (int i = 0; i < league.GetDetail().GetMembers().Count; i++)
                                {
                                    LeagueMemberInfo item = league.GetDetail().GetMembers()[i] as LeagueMemberInfo;
                                    if (item != null)
                                    {
                                        if (item.roleid != host.CID)
                                        {
                                            UELeagueUtils.ClearPlayerLeague(UEGlobal.GetPlayer(item.roleid, 0));
                                        }
                                    }
                                }
                            }
                        }

                        // ClearData runs after the member loop because the loop reads
                        // GetDetail().GetMembers() on each iteration.
                        league.ClearData();
                    }

                    //清空自己的家族数据
                    UELeagueUtils.ClearPlayerLeague(host);

                    //退出家族主界面
                    DlgLeagueMain script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
                    if (script != null)
                    {
                        if (script.IsShow())
                        {
                            script.Close();
                        }
                    }

                }
                break;
            // Changes to the chairman or to castes refresh the visible member page when that
            // dialog exists, and always request the host's league again so the host's own caste is
            // refreshed.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DIVERTED:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DEMISED:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RESIGN:
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_AUTO_CASTE_CHANGED:
                {
                    DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();

                    if (script != null)
                    {
                        UEGlobal.GetLeagueMan().RequestLeagueMemberList(script.Page);
                    }
                    UEGlobal.GetLeagueMan().RequestHostPlayerLeague();

                }
                break;
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CASTE_CHANGED:
                {
                    UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
                }
                break;
            // Clears the league from the departed role's player object, if loaded. The member page
            // is refreshed only while that dialog is open, then a WITHDRAWAL event is sent.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_MEMBER_QUIT:
                {
                    UELeagueUtils.ClearPlayerLeague(UEGlobal.GetPlayer(p.msginfo.roleid, 0));

                    DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
                    if (script != null)
                    {
                        UEGlobal.GetLeagueMan().RequestLeagueMemberList(script.Page);
                    }

                    //发送打点事件
                    UELeague league = UEGlobal.GetHostLeague();
                    if (league != null)
                    {
                        UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.WITHDRAWAL, league.GetId(), league.GetLevel());
                    }
                }
                break;
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_LEVELUP:
                {
                    UELeague host_league = UEGlobal.GetHostLeague();
                    if (host_league != null)
                    {
                        // The three values must be read in this order (ushort level, int exploit,
                        // int shop level) to match the payload. They are read only when the host
                        // has a league; otherwise the stream is left unread.
                        ushort level = os.unmarshal_ushort();
                        int o_exploit = os.unmarshal_int();
                        int o_shop_level = os.unmarshal_int();

                        // Only the member whose role id is in the message sees the level-up
                        // notice; other members get just the chat line.
                        if (p.msginfo.roleid == UEGlobal.GetHostPlayerID())
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_LEVEL_UP_SUCCES"), DlgTipMan.MessageType.SPECIAL);
                        }

                        // The Growthy event runs after LeagueLevelUp, so GetLevel reports whatever
                        // level that call leaves on the league. RequestHostPlayerLeague is sent
                        // even when there is no host league.
                        host_league.LeagueLevelUp((short)level, o_exploit, o_shop_level);

                        //发送打点事件
                        UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.LEVEL_UP, host_league.GetId(), host_league.GetLevel());
                    }
                    if (UEGlobal.GetLeagueMan() != null)
                    {
                        UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
                    }
                }
                break;
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RENAME:
                {
                    // The new name is pushed only into a shown DlgLeague; this branch does not
                    // write the name into any cached league.
                    LANRAREL.Common.Octets name = os.unmarshal_Octets();
                    DlgLeague script = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
                    if (script != null)
                    {
                        if (script.IsShow())
                        {
                            script.SetName((name.getString("UNICODE")));
                        }
                    }


                    UELeague league = UEGlobal.GetHostLeague();
                    if (league != null)
                    {
                        UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CHANGE_NAME, league.GetId(), league.GetLevel());
                    }
                }
                break;

            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_SKILL_ITEM_NUM_CHANGED:
                {
                    // The payload is two bytes, a caste and a count, read in that order and
                    // forwarded only when the skill manager exists.
                    LEAGUE_CASTES caste = (LEAGUE_CASTES)os.unmarshal_byte();
                    int numChanged = os.unmarshal_byte();
                    if (UEGlobal.GetSkillLeagueMan() != null)
                    {
                        UEGlobal.GetSkillLeagueMan().ChangeLeagueSkillItemNum(caste, numChanged);
                    }
                }
                break;

            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ADD_CAMP:
                {
                    // A single byte is cast straight to CAMP_ENUM and set as the host's camp. If
                    // the join-camp dialog exists, it is swapped for the camp dialog, and a league
                    // chat line naming the camp is added.
                    int campCode = os.unmarshal_byte();
                    UECampBattleMan.CAMP_ENUM camp = (UECampBattleMan.CAMP_ENUM)campCode;
                    UECampBattleMan.SetHostCamp(host, camp);
                    DlgJoinTheCamp dlg = UEGlobal.GetUIMan().GetDialog<DlgJoinTheCamp>();
                    if (dlg != null)
                    {
                        UEGlobal.GetUIMan().CloseDialog<DlgJoinTheCamp>();
                        UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(false);
                    }
                    string whoHasBeenAddedToCamp = string.Format(UEGlobal.GetString("LEAGUE_ADD_CAMP"), UECampBattleMan.GetCampName(camp));
                    UEChatMan.AddChatMessage(whoHasBeenAddedToCamp, UENetDef.ChatChannel.LEAGUE);
                }
                break;
            // Impeachment started and impeachment succeeded both call GetLeagueAccuseInfo to
            // request the current data again.
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_SUCCES:
                {
                    UEC2SDlv.GetLeagueAccuseInfo();
                }
                break;
            case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_START:
                {
                    UEC2SDlv.GetLeagueAccuseInfo();
                }
                break;
            default:
                // Any category without a case shows the formatted broadcast text as an error-style
                // notice, in addition to the chat line.
                UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.ERROR);
                break;
        }
        return 0;
    }


    //***********************************
    //       解散家族请求的返回
    //***********************************
    static int On_Protocol_DismissLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to starting dismissal of the host league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        DismissLeague_Re p = (DismissLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            // OR-ing in LATTR_DISMISSING sets that one bit and keeps all other status bits.
            // Applying it to a status that already has the bit leaves the status unchanged.
            league.SetLeagueStatus(league.GetLeagueStatus() | (uint)LEAGUE_ATTRIBUTE.LATTR_DISMISSING); //加入Dismissing状态
            DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
            if (script != null)
            {
                script.SetData();
            }

            // The member dialog is refreshed so it reads the new status. The BREAK_UP event is
            // sent only when there is a host league, but the success notice below is shown either
            // way.
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.BREAK_UP, league.GetId(), league.GetLevel());
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_DISMISSED_SUCCESS"), DlgTipMan.MessageType.ERROR);
        return 0;
    }

    //***********************************
    //       取消解散家族请求的返回
    //***********************************
    static int On_Protocol_UndoDismissLeague_Re(LANRAREL.Protocol protocol)
    {
        // Reply to cancelling a pending dismissal.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        UndoDismissLeague_Re p = (UndoDismissLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            // AND-ing with the complement of LATTR_DISMISSING clears only that bit. A status
            // without the bit comes out unchanged, and every other flag survives.
            league.SetLeagueStatus(league.GetLeagueStatus() & (~(uint)LEAGUE_ATTRIBUTE.LATTR_DISMISSING)); //取消解散状态
            DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
            if (script != null)
            {
                script.SetData();
            }

            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CANCEL_BREAK_UP, league.GetId(), league.GetLevel());
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_UNDODISMISSED_SUCCESS"), DlgTipMan.MessageType.ERROR);

        return 0;
    }

    //***********************************
    //       任命家族职务的返回
    //***********************************
    static int On_Protocol_LeagueCommission_Re(LANRAREL.Protocol protocol)
    {
        // Reply to assigning a caste. On success the target's caste is written to the cached
        // detail first and then to the member dialog, using p.caste as an int.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueCommission_Re p = (LeagueCommission_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            UELeagueDetail detail = league.GetDetail();
            if (detail != null)
            {
                detail.SetCaste(p.target_player_id, (int)p.caste);
            }
        }


        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            script.OnCasteChanged(p.target_player_id, (int)p.caste);
        }
        return 0;
    }

    //***********************************
    //       驱逐出家族的返回
    //***********************************
    static int On_Protocol_LeagueExpel_Re(LANRAREL.Protocol protocol)
    {
        // Reply to expelling a member. The manager check comes before the retcode, so without a
        // manager an error is not reported.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        LeagueExpel_Re p = (LeagueExpel_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        // Only the page currently shown is re-requested, and only if the member dialog exists; the
        // expelled entry is not removed locally.
        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(script.Page);
        }
        return 0;
    }

    //***********************************
    //       禅让家族职务的返回
    //***********************************
    static int On_Protocol_LeagueDemise_Re(LANRAREL.Protocol protocol)
    {
        // Reply to handing the chairmanship to another member. The order of checks matches the
        // expel reply.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        LeagueDemise_Re p = (LeagueDemise_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        // The shown member page is refreshed if that dialog exists. The host's own league data is
        // always requested again because the host's caste changed.
        DlgLeagueMember script = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
        if (script != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(script.Page);
        }

        //刷新玩家自己的数据
        UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
        return 0;
    }

    //***********************************
    //         家族声誉通知
    //***********************************
    static int On_Protocol_LeagueReputationNotify(LANRAREL.Protocol protocol)
    {
        // Reputation update. It applies only when it targets the host's own league and, per the
        // inline note, only category 0 carries reputation.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueReputationNotify p = (LeagueReputationNotify)protocol;

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null && league.GetId() == p.leagueid)
        {
            UELeagueDetail leagueDetail = league.GetDetail();
            if (leagueDetail != null)
            {
                if (p.category == 0)  //目前category为0即为声望通知
                {
                    leagueDetail.SetReputation(p.reputation);
                }
            }
        }

        return 0;
    }

    //***********************************
    //         家族重命名通知
    //***********************************
    static int On_Protocol_SyncLeagueName(LANRAREL.Protocol protocol)
    {
        // League name change. The new name is written to the host league when the ids match, and
        // also to the manager's cached entry for that id.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        SyncLeagueName p = (SyncLeagueName)protocol;

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null && league.GetId() == p.leagueid)
        {
            // The two writes can hit the same object when the manager also caches the host league;
            // writing the same name twice leaves it unchanged.
            league.SetName(UEDataUtil.UnmarshalString(p.league_name));
        }

        UELeagueMan mgr = UEGlobal.GetLeagueMan();
        if (mgr != null)
        {
            UELeague league2 = mgr.GetLeague(p.leagueid);
            if (league2 != null)
            {
                league2.SetName(UEDataUtil.UnmarshalString(p.league_name));
            }
        }


        return 0;
    }

  

    //***********************************
    //          家族任务进度通知
    //***********************************
    static int On_Protocol_LeagueTaskCounterNotify(LANRAREL.Protocol protocol)
    {
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueTaskCounterNotify p = (LeagueTaskCounterNotify)protocol;

        return 0;
    }

    //***********************************
    //          家族声明修改通知
    //***********************************
    static int On_Protocol_LeagueAnnounceChange(LANRAREL.Protocol protocol)
    {
        // Reply to changing the announcement. Only errors are acted on here; the stored
        // announcement is changed in the LEAGUE_MSG_ANNOUNCEMENT branch of
        // On_Protocol_LeagueBroadcast.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        ModifyLeagueAnnounce_Re p = (ModifyLeagueAnnounce_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        return 0;
    }

    //***********************************
    //          家族改名返回
    //***********************************
    static int On_Protocol_LeagueRename_Re(LANRAREL.Protocol protocol)
    {
        // Reply to renaming the league. Success sends only a CHANGE_NAME event; names are stored
        // by On_Protocol_SyncLeagueName.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueRename_Re p = (LeagueRename_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CHANGE_NAME, league.GetId(), league.GetLevel());
        }
        return 0;
    }
    //***********************************
    //          全部审批返回
    //***********************************
    static int On_Protocol_RefuseAllApply_Re(LANRAREL.Protocol protocol)
    {
        // Reply to rejecting all applicants. The shown apply page is re-requested only when that
        // dialog exists.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        if (UEGlobal.GetLeagueMan() == null)
        {
            return 0;
        }

        LeagueRefuseAllApply_Re p = (LeagueRefuseAllApply_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        DlgLeagueApplyList script = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
        if (script != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueApplyList(script.Page);
        }
        return 0;
    }
    //***********************************
    //          修改权限返回
    //***********************************
    static int On_Protocol_ModifyRights_Re(LANRAREL.Protocol protocol)
    {
        // Reply to changing officer rights. On success the new rights value is written straight
        // into the LeagueInfo object held by the league detail, and the rights dialog is
        // refreshed.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueModifyRights_Re p = (LeagueModifyRights_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return 0;
        }
        UELeagueDetail detail = league.GetDetail();
        if (detail == null)
        {
            return 0;
        }
        LANRAREL.Rpcdata.LeagueInfo leagueInfo = detail.GetLeagueInfo();
        if (leagueInfo == null)
        {
            return 0;
        }
        // The rights are written into the object returned by GetLeagueInfo, so the change is
        // visible to anything else reading that same object.
        leagueInfo.rights = p.rights;

        DlgLeaguePower script = UEGlobal.GetUIMan().GetDialog<DlgLeaguePower>();
        if (script != null)
        {
            script.SetData();
        }
        return 0;
    }


    //***********************************
    //          获得所有占领地图的家族id
    //***********************************
    static int On_Protocol_GetAllMapOwnerLeagueID_Re(LANRAREL.Protocol protocol)
    {
        // Rebuilds the table of which league holds each map. When a league war has ended, it also
        // announces the holders in world chat.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        GetAllMapOwnerLeague_Re p = (GetAllMapOwnerLeague_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UEClientSpecialConf clientSpecial = UEGlobal.GetClientSpecialConf();

        // Unlike the other guards here, a missing game run or a missing table returns 1, the value
        // otherwise used for a missing session.
        UEGameRun gameRun = UEGlobal.GetGameRun();
        if (gameRun == null)
        {
            return 1;
        }
        if (gameRun.MapIDLeagugeOccupationID == null)
        {
            return 1;
        }

        UELeagueActivityMan leagueActivityMgr = UEGlobal.GetLeagueActivityMan();

		// The table is emptied first and then refilled from this reply, so maps absent from the
		// packet lose their holder. Entries that are not MapOwnerLeague are skipped.
		gameRun.MapIDLeagugeOccupationID.Clear();
        for (int i = 0; i < p.owner_infos.Count; i++)
        {
            LANRAREL.Rpcdata.MapOwnerLeague item = p.owner_infos[i] as LANRAREL.Rpcdata.MapOwnerLeague;
            if (gameRun.MapIDLeagugeOccupationID != null && item!=null)
            {
				gameRun.MapIDLeagugeOccupationID.Add((int)item.map_tid, item);
                if (leagueActivityMgr != null)
                {
                    // An announcement needs all of the following: the war time has ended, the map
                    // has instance info, and the client special config exists. The table entry is
                    // added whether or not an announcement follows.
                    if (leagueActivityMgr.IsLeagueWarTimeEnd())
                    {
                        UEInstance insMgr = UEGlobal.GetInsanceConf();
                        if (insMgr != null)
                        {
                            InstanceInfo info = insMgr.GetInstanceInfo((int)item.map_tid);
                            if (info != null)
                            {
                                if (clientSpecial != null)
                                {
                                    // The special war map is announced only on purgatory days and
                                    // every other map only on other days. For example, on a
                                    // purgatory day the special map's holder is announced and an
                                    // ordinary map's holder is not.
                                    if ((long)item.map_tid == clientSpecial.SpecialLeagueWarMapid)
                                    {
                                        if (leagueActivityMgr.IsPurgatoryDay())
                                        {
                                            string chatMsg = string.Format(UEGlobal.GetString("CHAT_LEAGUE_WAR_WIN"), item.league_name.getString("UNICODE"), info.Name);
                                            UEGlobal.AddChatMessage(chatMsg, UENetDef.ChatChannel.WORLD);
                                        }

                                    }
                                    else
                                    {
                                        if (!leagueActivityMgr.IsPurgatoryDay())
                                        {
                                            string chatMsg = string.Format(UEGlobal.GetString("CHAT_LEAGUE_WAR_WIN"), item.league_name.getString("UNICODE"), info.Name);
                                            UEGlobal.AddChatMessage(chatMsg, UENetDef.ChatChannel.WORLD);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return 0;
    }

    //***********************************
    //          自动加入条件配置返回
    //***********************************
    static int On_Protocol_SetAutoJoinLeagueCFG_Re(LANRAREL.Protocol protocol)
    {
        // Reply to setting the auto-join rules. On success the minimum level and the on/off switch
        // are copied into the cached LeagueInfo; nothing is refreshed on screen.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LANRAREL.SetAutoJoinLeagueCfg_Re p = (LANRAREL.SetAutoJoinLeagueCfg_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return 0;
        }
        UELeagueDetail detail = league.GetDetail();
        if (detail == null)
        {
            return 0;
        }
        LANRAREL.Rpcdata.LeagueInfo leagueInfo = detail.GetLeagueInfo();
        if (leagueInfo != null)
        {
            leagueInfo.auto_join_level_min = p.level_min;
            leagueInfo.auto_join_switch = p.auto_join_switch;
        }
        return 0;
    }

    //***********************************
    //          家族升级操作返回
    //***********************************
    static int On_Protocol_LeagueUpgrade_Re(LANRAREL.Protocol protocol)
    {
        // Reply to upgrading the league. Success sends a LEVEL_UP event with the level currently
        // cached on the host league.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueUpgrade_Re p = (LeagueUpgrade_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(retCode);
            return 0;
        }

        UELeague league = UEGlobal.GetHostLeague();
        if (league != null)
        {
            //发送打点事件
            UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.LEVEL_UP, league.GetId(), league.GetLevel());
        }

        return 0;
    }

    //***********************************
    //          协助家族祭祀
    //***********************************
    static int On_Protocol_HELPSACRIFICE_Re(LANRAREL.Protocol protocol)
    {
        // Reply to a request to help with a sacrifice.
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }
        HelpSacrifice_Re p = (HelpSacrifice_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (retCode != NET_ERROR.ERR_SUCCESS)
        {
            // ERR_LEAGUE_HELP_INFO_OK is a non-success code that carries the help details. It
            // opens the assist dialog only after two checks pass: the help limit and the
            // per-player help count.
            if (retCode == NET_ERROR.ERR_LEAGUE_HELP_INFO_OK)
            {
                if (UEGlobal.IsLimited(limitType.HELPSACRIFICE))
                {
                    UEGlobal.ShowNotify(UEGlobal.GetLimitedErrorTip(limitType.HELPSACRIFICE), DlgTipMan.MessageType.ERROR, false);
                    return 0;
                }
                UEHostPlayer player = UEGlobal.GetHostPlayer();
                UESacrificeMan Saman = UEGlobal.GetSacrificeMan();
                if (player == null || Saman == null)
                {
                    return 0;
                }
                // For example, if GetMaxHelpNum returns 3, a count of 3 or more is blocked with a
                // notice, while a count of 2 opens the dialog. The count rises only in the success
                // branch below.
                if (player.HelpSacrificeTime >= Saman.GetMaxHelpNum())//判断帮助祭祀的次数，超过最大次数给提示语句
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_HELP_ERRO_NUM"), DlgTipMan.MessageType.ERROR);
                    return 0;
                }
                DlgLeagueSacrificeAssist dleague = UEGlobal.GetUIMan().OpenDialog<DlgLeagueSacrificeAssist>(false);
                if (dleague != null)
                {
                    dleague.SetHelpInfo(p.target_rid, p.sacrifice_tid, p.token, p.altar_id);
                }
            }
            else
            {
                UEGlobal.NotifyNetError(retCode);
                return 0;
            }
        }
        else
        {
            // A real success shows a notice and increments the host's local help count by one.
            // That count is what the check above compares against the maximum.
            UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_HELP_RE_OK"), DlgTipMan.MessageType.ERROR);

            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                player.HelpSacrificeTime += 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Reply to an impeachment request. On success the packet is handed to both the league dialog
    /// and the member dialog; these are looked up through UIManager.Instance rather than
    /// UEGlobal.GetUIMan.
    /// </summary>
    static int On_Protocol_LeagueAccuse_Re(LANRAREL.Protocol protocol)
    {
        UESession myworldSession = UEGlobal.GetSession();
        if (myworldSession == null)
        {
            return 1;
        }

        LeagueImpeachApply_Re p = (LeagueImpeachApply_Re)protocol;

        NET_ERROR retCode = (NET_ERROR)p.retcode;
        if (p != null)
        {
            if (retCode == NET_ERROR.ERR_SUCCESS)
            {
                DlgLeague dlg1 = UIManager.Instance.GetDialog<DlgLeague>();
                if (dlg1 != null)
                {
                    dlg1.OnAccuseDataRe(p);
                }
                DlgLeagueMember dlg2 = UIManager.Instance.GetDialog<DlgLeagueMember>();
                if (dlg2 != null)
                {
                    dlg2.OnAccuseDataRe(p);
                }
            }
            else
            {
                UEGlobal.NotifyNetError(retCode);
                return 0;
            }

        }
        return 0;
    }

    /// <summary>
    /// Registers every league handler with the protocol handler. A null handler makes it return
    /// without registering anything. Each BID code must map to the handler whose cast expects that
    /// packet type, or the direct cast in the handler throws.
    /// </summary>
    public static void RegisterPrtclLeague(LANRAREL.ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        // Each handler is wrapped in a HandlerStub with the same second argument, 2. The handler
        // for BID_NEWAPPLYJOINLEAGUE is the method named On_Protocol_NewApplyJoinLeague_Re.
        handler.RegisterHandler((int)ProtocolType.BID_CREATELEAGUE_RE, new HandlerStub(On_Protocol_CreateLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEGET_RE, new HandlerStub(On_Protocol_LeagueGet_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_GETLEAGUELIST_RE, new HandlerStub(On_Protocol_GetLeagueList_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_APPLYJOINLEAGUE_RE, new HandlerStub(On_Protocol_ApplyJoinLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEAUDITAPPLY_RE, new HandlerStub(On_Protocol_LeagueAuditApply_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_NEWAPPLYJOINLEAGUE, new HandlerStub(On_Protocol_NewApplyJoinLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_GETLEAGUEAPPLYLIST_RE, new HandlerStub(On_Protocol_GetLeagueApplyList_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEINVITE_RE, new HandlerStub(On_Protocol_LeagueInvite_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_JOINLEAGUERESULT, new HandlerStub(On_Protocol_JoinLeagueResult, 2));
        handler.RegisterHandler((int)ProtocolType.BID_NOTIFYLEAGUEINVITE, new HandlerStub(On_Protocol_NotifyLeagueInvite, 2));
        handler.RegisterHandler((int)ProtocolType.BID_AGREEJOINLEAGUE_RE, new HandlerStub(On_Protocol_AgreeJoinLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_WITHDRAWLEAGUE_RE, new HandlerStub(On_Protocol_WithdrawLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUERESIGN_RE, new HandlerStub(On_Protocol_LeagueResign_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEADDMEMBER, new HandlerStub(On_Protocol_LeagueAddMember, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUESYNCMEMBER, new HandlerStub(On_Protocol_LeagueSyncMember, 2));
        handler.RegisterHandler((int)ProtocolType.BID_GETLEAGUEBRIEFINFO_RE, new HandlerStub(On_Protocol_GetLeagueBriefInfo_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEBROADCAST, new HandlerStub(On_Protocol_LeagueBroadcast, 2));
        handler.RegisterHandler((int)ProtocolType.BID_DISMISSLEAGUE_RE, new HandlerStub(On_Protocol_DismissLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUECOMMISSION_RE, new HandlerStub(On_Protocol_LeagueCommission_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_UNDODISMISSLEAGUE_RE, new HandlerStub(On_Protocol_UndoDismissLeague_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEDEMISE_RE, new HandlerStub(On_Protocol_LeagueDemise_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEEXPEL_RE, new HandlerStub(On_Protocol_LeagueExpel_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_NOTIFYLEAGUEKICKOUT, new HandlerStub(On_Protocol_NotifyLeagueKickout, 2));
        handler.RegisterHandler((int)ProtocolType.BID_GETLEAGUEMEMBERINFO_RE, new HandlerStub(On_Protocol_GetLeagueMemberInfo_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEREPUTATIONNOTIFY, new HandlerStub(On_Protocol_LeagueReputationNotify, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUETASKCOUNTERNOTIFY, new HandlerStub(On_Protocol_LeagueTaskCounterNotify, 2));
        handler.RegisterHandler((int)ProtocolType.BID_MODIFYLEAGUEANNOUNCE_RE, new HandlerStub(On_Protocol_LeagueAnnounceChange, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUERENAME_RE, new HandlerStub(On_Protocol_LeagueRename_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_SYNCLEAGUENAME, new HandlerStub(On_Protocol_SyncLeagueName, 2));
        handler.RegisterHandler((int)ProtocolType.BID_REFUSEALLAPPLY_RE, new HandlerStub(On_Protocol_RefuseAllApply_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_MODIFYRIGHTS_RE, new HandlerStub(On_Protocol_ModifyRights_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_GETALLMAPOWNERLEAGUE_RE, new HandlerStub(On_Protocol_GetAllMapOwnerLeagueID_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_SETAUTOJOINLEAGUECFG_RE, new HandlerStub(On_Protocol_SetAutoJoinLeagueCFG_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEUPGRADE_RE, new HandlerStub(On_Protocol_LeagueUpgrade_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_HELPSACRIFICE_RE, new HandlerStub(On_Protocol_HELPSACRIFICE_Re, 2));
        handler.RegisterHandler((int)ProtocolType.BID_LEAGUEACCUSE_RE, new HandlerStub(On_Protocol_LeagueAccuse_Re, 2));
    }
}
