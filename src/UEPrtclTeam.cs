/*
 * Handles team messages from the server: replies to apply, invite, leave, abdicate and
 * instance-reset requests; incoming apply and invite requests; and notices about membership,
 * leader, online line, member stats and team broadcasts. Most handlers get the shared team manager
 * from UEGlobal.GetTeamMan and update the UETeam found by team id. They set UEPlayer.Team on
 * players that GetPlayer returns and post chat lines or popups built from localized strings. The
 * apply request, the invite request and the invite notify are each added to the session with
 * AddRPC. The serial number returned is handed to the team manager together with the request
 * argument. RegisterPrtclTeam binds every handler to its message code.
 */
using LANRAREL;
using LANRAREL.Rpcdata;
using System;
using System.Text;
using UnityEngine;
using ProtocolHandler = LANRAREL.ProtocolHandler;
using HandlerStub = LANRAREL.HandlerStub;

public class UEPrtclTeam
{
    public UEPrtclTeam()
    {
    }
    
    
    /// <summary>
    /// Returns 1 when there is no game run, and 0 otherwise.
    /// </summary>
    private static int On_Protocol_TeamApply_Re(Protocol protocol)
    {
        UEGameRun uEGameRun = UEGlobal.GetGameRun();
        if (uEGameRun == null)
        {
            int result = 1;
            return result;
        }
        TeamApply_Re teamApply_Re = (TeamApply_Re)protocol;
        if (teamApply_Re.retcode != 0)
        {
            // Retcode 102 is handled apart from other errors. The refusal text shows only when the
            // applicant is the host player, and the generic net-error notice is skipped.
            if (teamApply_Re.retcode == 102)
            {
                if (teamApply_Re.applyer_id == UEGlobal.GetHostPlayerID())
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_APPLE_REFUSE"), DlgTipMan.MessageType.ERROR, false);
                }
                int result = 0;
                return result;
            }
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)teamApply_Re.retcode), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            if (UEGlobal.GetHostPlayerID() == teamApply_Re.applyer_id)
            {
                // The template is formatted with an empty argument array and is posted to TEAM
                // chat only when the host player is the applicant.
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_TEAM"), new object[0]), UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Returns 1 without a game run, and 2 when retcode 102 concerns another player whose name
    /// cannot be found. It returns 0 in every other case.
    /// </summary>
    private static int On_Protocol_TeamInvite_Re(Protocol protocol)
    {
        UEGameRun uEGameRun = UEGlobal.GetGameRun();
        if (uEGameRun == null)
        {
            int result = 1;
            return result;
        }
        TeamInvite_Re teamInvite_Re = (TeamInvite_Re)protocol;
        if (teamInvite_Re.retcode != 0)
        {
            if (teamInvite_Re.retcode == 102)
            {
                if (teamInvite_Re.invitee_id == UEGlobal.GetHostPlayerID())
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_REFUSE_JOIN_SElF"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    // An empty or null name returns 2 at once, so no refusal notice is shown for
                    // that invitee.
                    string playerName = UEGlobal.GetPlayerName(teamInvite_Re.invitee_id, true);
                    if (string.IsNullOrEmpty(playerName))
                    {
                        int result = 2;
                        return result;
                    }
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_REFUSE_JOIN"), playerName), DlgTipMan.MessageType.ERROR, false);
                }
                int result2 = 0;
                return result2;
            }
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)teamInvite_Re.retcode), DlgTipMan.MessageType.ERROR, false);
        }
        return 0;
    }
    
    /// <summary>
    /// The request is added to the session before its argument is read. The serial from AddRPC goes
    /// to TeamApply with the argument. The result is 3 whether or not a team manager exists.
    /// </summary>
    private static int On_Protocol_TeamApplyRqst(Protocol protocol)
    {
        LANRAREL.IO.TeamApplyRqst teamApplyRqst = protocol as LANRAREL.IO.TeamApplyRqst;
        int sn = UEGlobal.GetSession().AddRPC(teamApplyRqst);
        TeamApplyRqstReq teamApplyRqstReq = teamApplyRqst.GetArgument() as TeamApplyRqstReq;
        if (UEGlobal.GetTeamMan() != null)
        {
            UEGlobal.GetTeamMan().TeamApply(teamApplyRqstReq, sn);
        }
        return 3;
    }
    
    private static int On_Protocol_TeamInviteRqst(Protocol protocol)
    {
        LANRAREL.IO.TeamInviteRqst teamInviteRqst = protocol as LANRAREL.IO.TeamInviteRqst;
        int sn = UEGlobal.GetSession().AddRPC(teamInviteRqst);
        TeamInviteRqstReq teamInviteRqstReq = teamInviteRqst.GetArgument() as TeamInviteRqstReq;
        // An invite from a blacklisted inviter returns 3 and never reaches TeamInvited, although
        // AddRPC has already run for it.
        if (UEGlobal.IsInBlackList(teamInviteRqstReq.inviter_id))
        {
            return 3;
        }
        if (UEGlobal.GetTeamMan() != null)
        {
            UEGlobal.GetTeamMan().TeamInvited(teamInviteRqstReq, sn);
        }
        return 3;
    }
    
    /// <summary>
    /// Returns 3 when there is no team manager or GetTeam (called with true) gives no team, and 0
    /// otherwise.
    /// </summary>
    private static int On_Protocol_TeamJoinMember(Protocol protocol)
    {
        TeamJoinMember teamJoinMember = protocol as TeamJoinMember;
        if (UEGlobal.GetTeamMan() == null)
        {
            return 3;
        }
        UETeam team = UEGlobal.GetTeamMan().GetTeam(teamJoinMember.team_id, true);
        if (team == null)
        {
            return 3;
        }
        BelraVex.UELogMan.LogError(string.Concat(new object[]
        {
            "team member join,member ==",
            teamJoinMember.member.name.getString("UNICODE"),
            " teamId=",
            teamJoinMember.team_id
        }), BelraVex.LoggerFile.LF_DEFAULT);
        // The member is added only when the team does not already hold this role id. A repeated
        // join notice therefore adds no member and posts no chat line.
        if (!team.IsContainMember(teamJoinMember.member.roleid))
        {
            team.AddMember(teamJoinMember.member);
            UEGlobal.GetTeamMan().JoinMember(teamJoinMember.member);
            // The host player joining gets the TEAM_JOIN_TEAM text; anyone else gets
            // TEAM_JOIN_MEMBER. Both use the member's name decoded with getString("UNICODE").
            if (UEGlobal.GetHostPlayerID() == teamJoinMember.member.roleid)
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_TEAM"), teamJoinMember.member.name.getString("UNICODE")), UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
            else
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_MEMBER"), teamJoinMember.member.name.getString("UNICODE")), UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
            BelraVex.UELogMan.LogError(string.Concat(new object[]
            {
                "team member join ok----,member ==",
                teamJoinMember.member.name.getString("UNICODE"),
                " teamId=",
                teamJoinMember.team_id
            }), BelraVex.LoggerFile.LF_DEFAULT);
        }
        // This step runs even for a member the team already held. A repeated notice still links a
        // player that GetPlayer returns to this team and refreshes its head flag.
        UEPlayer player = UEGlobal.GetPlayer(teamJoinMember.member.roleid, 0u, false);
        if (player != null)
        {
            player.Team = team;
            player.UpdateHeadTeamFlag();
        }
        return 0;
    }
    
    /// <summary>
    /// Returns 1 on a nonzero retcode or without a team manager, and 0 after any reason is
    /// processed.
    /// </summary>
    private static int On_Protocol_TeamLeave_Re(Protocol protocol)
    {
        TeamLeave_Re teamLeave_Re = protocol as TeamLeave_Re;
        if (teamLeave_Re.retcode != 0)
        {
            return 1;
        }
        if (UEGlobal.GetTeamMan() == null)
        {
            return 1;
        }
        BelraVex.UELogMan.LogError(string.Concat(new object[]
        {
            "TeamLeave,leaveId ==",
            teamLeave_Re.leaver_id,
            " teamid =",
            teamLeave_Re.team_id,
            "reason=",
            teamLeave_Re.reason
        }), BelraVex.LoggerFile.LF_DEFAULT);
        // GetTeam is called with false here. When it gives null, the member updates are skipped,
        // but the kickout and dismiss chat lines are still posted.
        UETeam team = UEGlobal.GetTeamMan().GetTeam(teamLeave_Re.team_id, false);
        TEAM_LEAVE_REASON team_LEAVE_REASON = (TEAM_LEAVE_REASON)teamLeave_Re.reason;
        switch (team_LEAVE_REASON)
        {
            case TEAM_LEAVE_REASON.TEAM_LEAVE_REASON_VOLUNTARILY:
            {
                if (team != null)
                {
                    // The new leader is set before the leaver is removed. The voluntary, kickout
                    // and keep cases all use this same pair of calls.
                    team.SetLeaderId(teamLeave_Re.new_leader_id);
                    team.RemoveMember(teamLeave_Re.leaver_id);
                }
                break;
            }
            case TEAM_LEAVE_REASON.TEAM_LEAVE_REASON_KICKOUT:
            {
                if (team != null)
                {
                    team.SetLeaderId(teamLeave_Re.new_leader_id);
                    team.RemoveMember(teamLeave_Re.leaver_id);
                }
                // The leaver's name is looked up after RemoveMember has run and is placed into the
                // kickout text as argument {0}.
                string playerName = UEGlobal.GetPlayerName(teamLeave_Re.leaver_id, false);
                string msg = string.Format(UEGlobal.GetString("TEAM_KICKOUT_MEMBER"), playerName);
                UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
                break;
            }
            case TEAM_LEAVE_REASON.TEAM_LEAVE_REASON_DISMISS:
            {
                if (team != null)
                {
                    team.Dismiss();
                }
                UEGlobal.AddChatMessage(UEGlobal.GetString("TEAM_DISMISS"), UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
                break;
            }
            case TEAM_LEAVE_REASON.TEAM_LEAVE_REASON_KEEP:
            {
                if (team != null)
                {
                    team.SetLeaderId(teamLeave_Re.new_leader_id);
                    team.RemoveMember(teamLeave_Re.leaver_id);
                }
                break;
            }
        }
        // Runs for every reason, including values outside the four cases and a null team.
        UEGlobal.GetTeamMan().TeamInfoUpdata();
        BelraVex.UELogMan.LogError("team member leave,leave ===" + teamLeave_Re.leaver_id, BelraVex.LoggerFile.LF_DEFAULT);
        return 0;
    }
    
    /// <summary>
    /// Returns 1 on a nonzero retcode or without a team manager, 3 when the team id is unknown, and
    /// 0 after the leader is set.
    /// </summary>
    private static int On_Protocol_TeamAbdicate_Re(Protocol protocol)
    {
        TeamAbdicate_Re teamAbdicate_Re = protocol as TeamAbdicate_Re;
        if (teamAbdicate_Re.retcode != 0)
        {
            return 1;
        }
        if (UEGlobal.GetTeamMan() == null)
        {
            return 1;
        }
        UETeam team = UEGlobal.GetTeamMan().GetTeam(teamAbdicate_Re.team_id, false);
        if (team == null)
        {
            return 3;
        }
        team.SetLeaderId(teamAbdicate_Re.new_leader_id);
        UETeam team2 = UEGlobal.GetHostPlayer().Team;
        // The manager's TeamAbdicate runs only when the host player's own team has this team id.
        // It receives the leader id just stored.
        if (team2 != null && team2.GetTeamId() == team.GetTeamId())
        {
            UEGlobal.GetTeamMan().TeamAbdicate(team.GetLeaderId());
        }
        return 0;
    }
    
    private static int On_Protocol_TeamMemberInfoNotify(Protocol protocol)
    {
        TeamMemberInfoNotify teamMemberInfoNotify = protocol as TeamMemberInfoNotify;
        if (UEGlobal.GetTeamMan() != null)
        {
            // The whole notify object is passed to the manager unchanged.
            UEGlobal.GetTeamMan().RefreshMemberInfo(teamMemberInfoNotify);
        }
        return 0;
    }
    
    private static int On_Protocol_TeamMemberNotify(Protocol protocol)
    {
        TeamMemberNotify teamMemberNotify = protocol as TeamMemberNotify;
        // The update targets the host player's current team rather than a team looked up by id.
        // With no team, nothing changes.
        UETeam team = UEGlobal.GetHostPlayer().Team;
        if (team != null)
        {
            // Level, league id and profession are written into the team entry for the role first.
            // Only then is the manager's RefreshMember called for that role.
            team.RefreshMember(teamMemberNotify.roleid, teamMemberNotify.level, teamMemberNotify.league_id, teamMemberNotify.prof);
            if (UEGlobal.GetTeamMan() != null)
            {
                UEGlobal.GetTeamMan().RefreshMember(teamMemberNotify.roleid);
            }
        }
        return 0;
    }
    
    private static int On_Protocol_TeamPickup(Protocol protocol)
    {
        TeamPickup teamPickup = protocol as TeamPickup;
        return 0;
    }
    
    private static int On_Protocol_TeamLineNotify(Protocol protocol)
    {
        TeamLineNotify teamLineNotify = protocol as TeamLineNotify;
        if (UEGlobal.GetTeamMan() == null)
        {
            return 0;
        }
        // GetTeam is called with false; an unknown party gives no member entry.
        UETeam lineTeam = UEGlobal.GetTeamMan().GetTeam(teamLineNotify.team_id, false);
        TeamMember memberById = (lineTeam != null) ? lineTeam.GetMemberById(teamLineNotify.roleid) : null;
        if (memberById != null)
        {
            string arg = memberById.name.getString("UNICODE");
            string text = string.Empty;
            // A line_id of 0 posts the offline text. A nonzero line posts the online text only
            // when the stored line_id was 0. For example, stored 0 and notified 3 gives the online
            // text; stored 3 and notified 5 gives no text.
            if (teamLineNotify.line_id == 0)
            {
                text = string.Format(UEGlobal.GetString("TEAM_MEMBER_OFFLINE"), arg);
                UEGlobal.AddChatMessage(text, UENetDef.ChatChannel.SYSTEM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
            else if (memberById.line_id == 0)
            {
                text = string.Format(UEGlobal.GetString("TEAM_MEMBER_ONLINE"), arg);
                UEGlobal.AddChatMessage(text, UENetDef.ChatChannel.SYSTEM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
            // The stored line is overwritten after the comparison, so the next notice is compared
            // against this value.
            memberById.line_id = teamLineNotify.line_id;
        }
        // Called even when the team or the member was not found, so the manager always sees the
        // role id and line.
        UEGlobal.GetTeamMan().TeamOnOffLine(teamLineNotify.roleid, teamLineNotify.line_id);
        return 0;
    }
    
    private static int On_Protocol_TeamInviteNotify(Protocol protocol)
    {
        // Without a team manager, the handler returns before AddRPC, so no RPC is added for this
        // notify.
        if (UEGlobal.GetTeamMan() == null)
        {
            return 0;
        }
        LANRAREL.IO.TeamInviteNotify teamInviteNotify = protocol as LANRAREL.IO.TeamInviteNotify;
        int sn = UEGlobal.GetSession().AddRPC(teamInviteNotify);
        TeamInviteNotifyReq teamInviteNotifyReq = teamInviteNotify.GetArgument() as TeamInviteNotifyReq;
        // After AddRPC, an inviter id that IsPlayerID rejects is dropped, and so is a blacklisted
        // inviter; only other invites reach TeamRequireInvite.
        if (!UENetDef.IsPlayerID(teamInviteNotifyReq.inviter_id))
        {
            return 0;
        }
        if (UEGlobal.IsInBlackList(teamInviteNotifyReq.inviter_id))
        {
            return 0;
        }
        UEGlobal.GetTeamMan().TeamRequireInvite(teamInviteNotifyReq, sn);
        return 0;
    }
    
    private static int On_Protocol_TeamInstanceReset_Re(Protocol protocol)
    {
        TeamInstanceReset_Re teamInstanceReset_Re = protocol as TeamInstanceReset_Re;
        // Only the retcode is checked, giving 1 on failure and 0 on success; no other state
        // changes.
        if (teamInstanceReset_Re.retcode != 0)
        {
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Returns 0 without a team manager. It otherwise applies the full member list the server sends
    /// for one team.
    /// </summary>
    private static int On_Protocol_TeamListNotify(Protocol protocol)
    {
        TeamListNotify teamListNotify = protocol as TeamListNotify;
        if (UEGlobal.GetTeamMan() == null)
        {
            return 0;
        }
        // GetTeam is called with true here, and the team is used below without a null check.
        UETeam team = UEGlobal.GetTeamMan().GetTeam(teamListNotify.team_id, true);
        for (int i = 0; i < teamListNotify.members.Count; i++)
        {
            TeamMember teamMember = teamListNotify.members[i] as TeamMember;
            // When the host player is in the list, an existing voice dialog is switched to team
            // mode.
            if (teamMember.roleid == UEGlobal.GetHostPlayerID())
            {
                DlgMainSendVoice dialog = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
                if (dialog != null)
                {
                    dialog.SwitchToTeam();
                }
            }
            // This pass compares the list with the membership the team holds before TeamUpdata
            // applies the new list. For example, a team holding H (the host) and A, given the list
            // H, A, B, posts a TEAM_JOIN_MEMBER line for B only.
            if (!team.IsContainMember(teamMember.roleid))
            {
                if (UEGlobal.GetHostPlayerID() == (teamListNotify.members[i] as TeamMember).roleid)
                {
                    continue;
                }
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_MEMBER"), teamMember.name.getString("UNICODE")), UENetDef.ChatChannel.TEAM, -1L, null, 1, 0, null, -1L, 0, -1);
            }
        }
        // The team id, leader, type (cast to UETeam.Team_Type) and full member list are applied in
        // one call before players are linked.
        team.TeamUpdata(teamListNotify.team_id, teamListNotify.leader_id, (UETeam.Team_Type)teamListNotify.team_type, teamListNotify.members);
        for (int j = 0; j < teamListNotify.members.Count; j++)
        {
            // Only players that GetPlayer returns get their Team set and head flag refreshed.
            UEPlayer player = UEGlobal.GetPlayer((teamListNotify.members[j] as TeamMember).roleid, 0u, false);
            if (player != null)
            {
                player.Team = team;
                player.UpdateHeadTeamFlag();
            }
        }
        UEGlobal.GetTeamMan().TeamInfoUpdata();
        BelraVex.UELogMan.LogError(string.Concat(new object[]
        {
            "TeamListNotify,notify member num ==",
            teamListNotify.members.Count,
            " teamid =",
            teamListNotify.team_id
        }), BelraVex.LoggerFile.LF_DEFAULT);
        return 0;
    }
    
    private static int On_Protocol_TeamMsgNotify(Protocol protocol)
    {
        TeamMessageNotify teamMessageNotify = protocol as TeamMessageNotify;
        // The payload is wrapped in an OctetsStream and read according to message_type. Each case
        // reads fields in the order they were written.
        LANRAREL.Common.OctetsStream octetsStream = LANRAREL.Common.OctetsStream.wrap(teamMessageNotify.data);
        int message_type = teamMessageNotify.message_type;
        switch (message_type)
        {
            case 1:
            {
                // Type 1 carries one string that becomes argument {0} of the already-in-team
                // notice.
                string arg = octetsStream.unmarshal_String();
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_ALREADY_IN_TEAM"), arg), DlgTipMan.MessageType.ERROR, false);
                break;
            }
            case 2:
                break;
            case 3:
            {
                // Type 3 carries a boolean and then a long role id, read in that order. True shows
                // the agree text and false the refuse text, both for that role's name.
                bool flag = octetsStream.unmarshal_boolean();
                long roleid = octetsStream.unmarshal_long();
                string playerName = UEGlobal.GetPlayerName(roleid, false);
                if (flag)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_INVITE_OTHER_AGREE"), playerName), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_INVITE_OTHER_REFUSE"), playerName), DlgTipMan.MessageType.ERROR, false);
                }
                break;
            }
            // Type 2 and any unlisted type show nothing and return 0.
            default:
                int result = 0;
                return result;
        }
        return 0;
    }
    
    private static int On_Protocol_TeamNotifyAddVital(Protocol protocol)
    {
        if (UEGlobal.GetTeamMan() == null)
        {
            return 0;
        }
        TeamNotifyAddVital teamNotifyAddVital = protocol as TeamNotifyAddVital;
        UETeam team = UEGlobal.GetTeamMan().GetTeam(teamNotifyAddVital.team_id, true);
        string text = string.Empty;
        // The host player's own name is taken directly; any other role's name is looked up with
        // GetPlayerName.
        if (teamNotifyAddVital.roleid == UEGlobal.GetHostPlayerID())
        {
            text = UEGlobal.GetHostPlayerName();
        }
        else
        {
            text = UEGlobal.GetPlayerName(teamNotifyAddVital.roleid, false);
        }
        // Flag 0 posts the name, cost and vital; flag 2 posts the free text with the name only.
        // Any other flag posts nothing.
        if (teamNotifyAddVital.flag == 0)
        {
            UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("STRENGTHPOINT_VITAL_BROADCST"), text, teamNotifyAddVital.cost, teamNotifyAddVital.vital), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
        }
        else
        {
            if (teamNotifyAddVital.flag == 2)
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("STRENGTHPOINT_VITAL_BROADCST_FREE"), text), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
            }
        }
        return 0;
    }
    
    private static int On_Protocol_ResetInstanceTimes(Protocol protocol)
    {
        TeamNotifyResetInstanceTimes teamNotifyResetInstanceTimes = protocol as TeamNotifyResetInstanceTimes;
        string text = string.Empty;
        // The name is chosen as in the vital notice: the host player's own name, or a lookup by
        // role id.
        if (teamNotifyResetInstanceTimes.roleid == UEGlobal.GetHostPlayerID())
        {
            text = UEGlobal.GetHostPlayerName();
        }
        else
        {
            text = UEGlobal.GetPlayerName(teamNotifyResetInstanceTimes.roleid, false);
        }
        // Only the first entry of tids is read. Its dungeon config name becomes argument {2},
        // after the name and the cost.
        int tid = (int)teamNotifyResetInstanceTimes.tids[0];
        DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig((uint)tid);
        UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("INSTANCE_REST_BROADCST"), text, teamNotifyResetInstanceTimes.cost, dungeonConfig.name), UENetDef.ChatChannel.TEAM, -1L, null, 0, 0, null, -1L, 0, -1);
        return 0;
    }
    
    public static void RegisterPrtclTeam(LANRAREL.ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        // A null handler makes this method return before any registration. Each code is bound to a
        // HandlerStub with second argument 2.
        handler.RegisterHandler(602, new HandlerStub(UEPrtclTeam.On_Protocol_TeamApply_Re, 2));
        handler.RegisterHandler(605, new HandlerStub(UEPrtclTeam.On_Protocol_TeamApplyRqst, 2));
        handler.RegisterHandler(604, new HandlerStub(UEPrtclTeam.On_Protocol_TeamInvite_Re, 2));
        handler.RegisterHandler(606, new HandlerStub(UEPrtclTeam.On_Protocol_TeamInviteRqst, 2));
        handler.RegisterHandler(610, new HandlerStub(UEPrtclTeam.On_Protocol_TeamJoinMember, 2));
        handler.RegisterHandler(612, new HandlerStub(UEPrtclTeam.On_Protocol_TeamLeave_Re, 2));
        handler.RegisterHandler(620, new HandlerStub(UEPrtclTeam.On_Protocol_TeamAbdicate_Re, 2));
        handler.RegisterHandler(622, new HandlerStub(UEPrtclTeam.On_Protocol_TeamMemberInfoNotify, 2));
        handler.RegisterHandler(623, new HandlerStub(UEPrtclTeam.On_Protocol_TeamMemberNotify, 2));
        handler.RegisterHandler(624, new HandlerStub(UEPrtclTeam.On_Protocol_TeamPickup, 2));
        handler.RegisterHandler(608, new HandlerStub(UEPrtclTeam.On_Protocol_TeamLineNotify, 2));
        handler.RegisterHandler(607, new HandlerStub(UEPrtclTeam.On_Protocol_TeamInviteNotify, 2));
        handler.RegisterHandler(614, new HandlerStub(UEPrtclTeam.On_Protocol_TeamInstanceReset_Re, 2));
        handler.RegisterHandler(609, new HandlerStub(UEPrtclTeam.On_Protocol_TeamListNotify, 2));
        handler.RegisterHandler(626, new HandlerStub(UEPrtclTeam.On_Protocol_TeamMsgNotify, 2));
        handler.RegisterHandler(629, new HandlerStub(UEPrtclTeam.On_Protocol_TeamNotifyAddVital, 2));
        handler.RegisterHandler(630, new HandlerStub(UEPrtclTeam.On_Protocol_ResetInstanceTimes, 2));
    }
}
