// Stands in for the game server's team applications and hand-overs: the applicant's ask goes to the
// leader of the team he applies to (or to the player himself when he leads none), whose answer comes
// back to the applicant; a leader hands his team to one of its members.
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The application a leader's client is asked to answer (LANRAREL.IO.TeamApplyRqst).
    private const int TEAM_APPLY_RQST = 605;

    // Who applied to this role's team, while the answer is awaited.
    private long mApplicant;

    // The applicant, in no team, asks the leader of the player's team, in the world.
    private void OnTeamApply(TeamApply p)
    {
        GSTeam team = mStore.TeamOf(p.dest_role_id);
        GSLink leader = mServer.FindLink(team == null ? p.dest_role_id : team.leader);
        if (leader == null || mStore.TeamOf(mRole.id) != null || p.dest_role_id == mRole.id)
        {
            TeamApply_Re re = new TeamApply_Re();
            re.retcode = leader == null ? (int)NET_ERROR.ERR_PLATFORM_TEAM_ROLE_OFFLINE : (int)NET_ERROR.ERR_ROLE_FORBID;
            re.applyer_id = mRole.id;
            re.dest_role_id = p.dest_role_id;
            Send(re);
            return;
        }
        TeamApplyRqstReq req = new TeamApplyRqstReq();
        req.applyer_id = mRole.id;
        req.name = UEDataUtil.MarshalString(mRole.name);
        req.prof = mRole.prof;
        req.level = (byte)mRole.level;
        req.line_id = FIRST_LINE;
        leader.mApplicant = mRole.id;
        leader.Send(new GSRpc(TEAM_APPLY_RQST, GSRpc.REQUEST | (uint)mRole.id, req));
    }

    // The leader's answer goes to the applicant; let in, he joins the leader's team (made now when
    // the leader has none).
    private void OnTeamApplyAnswer(TeamApplyRqstRes res)
    {
        GSLink applicant = mApplicant == 0 ? null : mServer.FindLink(mApplicant);
        mApplicant = 0;
        if (applicant == null || mStore.TeamOf(applicant.Role.id) != null)
        {
            return;
        }
        TeamApply_Re re = new TeamApply_Re();
        re.retcode = res.retcode == 0 ? 0 : TEAM_REFUSED;
        re.applyer_id = applicant.Role.id;
        re.dest_role_id = mRole.id;
        applicant.Send(re);
        if (res.retcode != 0)
        {
            return;
        }
        JoinTeamOf(mRole.id, applicant.Role.id);
    }

    // The leader hands the team to one of its other members; every member is told.
    private void OnTeamAbdicate(TeamAbdicate p)
    {
        GSTeam team = mStore.teams.Find(t => t.id == p.team_id && t.leader == mRole.id);
        TeamAbdicate_Re re = new TeamAbdicate_Re();
        re.team_id = p.team_id;
        re.old_leader_id = mRole.id;
        if (team == null || !team.members.Contains(p.candidate_id) || p.candidate_id == mRole.id)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
            re.new_leader_id = mRole.id;
            Send(re);
            return;
        }
        team.leader = p.candidate_id;
        mStore.Save();
        re.new_leader_id = team.leader;
        mServer.SendTo(team.members, re);
    }
}
