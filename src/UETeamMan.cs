using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The teams the host knows by id (his own and those of players about him), the members' live
/// info, and the team requests waiting for his answer with the call serial to answer them by.
/// </summary>
public class UETeamMan
{
    public class PendingRequest
    {
        public object request;
        public int sn;
    }

    // The leader's refusal of an application (TeamApply_Re's refused code).
    private const int TEAM_APPLY_REFUSED = 102;

    private Dictionary<long, UETeam> mTeams = new Dictionary<long, UETeam>();

    public List<PendingRequest> PendingRequests = new List<PendingRequest>();

    /// <summary>
    /// The team by id; with create a team not known yet is made.
    /// </summary>
    public UETeam GetTeam(long teamId, bool create)
    {
        UETeam team;
        if (!mTeams.TryGetValue(teamId, out team) && create)
        {
            team = new UETeam(teamId);
            mTeams[teamId] = team;
        }
        return team;
    }

    public UETeam GetTeamByPlayId(long roleid)
    {
        foreach (UETeam team in mTeams.Values)
        {
            if (team.IsContainMember(roleid))
                return team;
        }
        return null;
    }

    /// <summary>
    /// A player in sight who joined gets his team and its flag over his head.
    /// </summary>
    public void JoinMember(TeamMember member)
    {
        RefreshMember(member.roleid);
    }

    public void RefreshMember(long roleid)
    {
        UEPlayer player = UEGlobal.GetPlayer(roleid);
        if (player != null)
        {
            player.Team = GetTeamByPlayId(roleid);
            player.UpdateHeadTeamFlag();
        }
    }

    public void RefreshMemberInfo(LANRAREL.TeamMemberInfoNotify notify)
    {
    }

    public void TeamOnOffLine(long roleid, int lineId)
    {
        foreach (UETeam team in mTeams.Values)
        {
            TeamMember member = team.GetMemberById(roleid);
            if (member != null)
                member.line_id = lineId;
        }
    }

    /// <summary>
    /// The host's team changed hands; the members' flags change with it.
    /// </summary>
    public void TeamAbdicate(long newLeaderId)
    {
        TeamInfoUpdata();
    }

    /// <summary>
    /// Drops the teams left without members and points every player in sight at his team.
    /// </summary>
    public void TeamInfoUpdata()
    {
        List<long> empty = new List<long>();
        foreach (KeyValuePair<long, UETeam> pair in mTeams)
        {
            if (pair.Value.memberList.Count == 0)
                empty.Add(pair.Key);
        }
        for (int i = 0; i < empty.Count; i++)
        {
            mTeams.Remove(empty[i]);
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.Team = GetTeamByPlayId(host.CID);
            host.UpdateHeadTeamFlag();
        }
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        if (playerMan != null)
        {
            foreach (UEElsePlayer player in playerMan.GetPlayerDict().Values)
            {
                player.Team = GetTeamByPlayId(player.CID);
                player.UpdateHeadTeamFlag();
            }
        }
    }

    /// <summary>
    /// An application to the host's team: he is asked, and his answer goes back by the call's serial.
    /// </summary>
    public void TeamApply(TeamApplyRqstReq req, int sn)
    {
        PendingRequest pending = AddPending(req, sn);
        UEMessageCenterMan center = UEGlobal.GetMessageCenter();
        if (center != null)
        {
            UEMessageCenterMan.InviteInfo info = new UEMessageCenterMan.InviteInfo();
            info.Roleid = req.applyer_id;
            info.Name = req.name.getString("UNICODE");
            info.Level = req.level;
            info.Profession = req.prof;
            info.Desc = string.Format(UEGlobal.GetString("TEAM_APPLY_ASK"), info.Name);
            info.time = UETimeUtil.GetTime();
            info.InvType = UEMessageCenterMan.InviteType.TeamApply;
            info.obj = pending;
            center.AddMessage(info.Desc, UEMessageCenterMan.MessageType.Invite, TeamApplyAnswered, info);
        }
    }

    private void TeamApplyAnswered(bool agree, object obj)
    {
        PendingRequest pending = ((UEMessageCenterMan.InviteInfo)obj).obj as PendingRequest;
        PendingRequests.Remove(pending);
        UEC2SDlv.TeamApplyRqst(agree ? 0 : TEAM_APPLY_REFUSED, pending.sn);
    }

    public void TeamInvited(TeamInviteRqstReq req, int sn)
    {
        AddPending(req, sn);
    }

    public void TeamRequireInvite(TeamInviteNotifyReq req, int sn)
    {
        AddPending(req, sn);
    }

    private PendingRequest AddPending(object req, int sn)
    {
        PendingRequest pending = new PendingRequest();
        pending.request = req;
        pending.sn = sn;
        PendingRequests.Add(pending);
        return pending;
    }
}
