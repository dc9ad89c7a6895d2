/*
 * Holds one team's id, leader, type and members, with members identified by role id. Lookups scan
 * memberList in order and return the first match, and AddMember adds a member only when that role
 * id is absent. TeamUpdata overwrites the id, leader, type and whole list from a server vector.
 * Dismiss empties the members and leader but leaves the id and type as they were.
 */
using System.Collections.Generic;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// A team: its id, kind, leader and members as the link server lists them.
/// </summary>
public class UETeam
{
    public enum Team_Type
    {
        NORMAL = 0,
        INSTANCE,
    }

    private long mTeamId;
    private long mLeaderId;

    /// <summary>
    /// Public, so code elsewhere can change it directly; GetMemberById reads it in list order.
    /// </summary>
    public List<TeamMember> memberList = new List<TeamMember>();

    public UETeam(long teamId)
    {
        mTeamId = teamId;
    }

    public Team_Type TeamType { get; private set; }

    public long GetTeamId() { return mTeamId; }
    public long GetLeaderId() { return mLeaderId; }
    public void SetLeaderId(long id) { mLeaderId = id; }

    public bool IsContainMember(long roleid)
    {
        return GetMemberById(roleid) != null;
    }

    public TeamMember GetMemberById(long roleid)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].roleid == roleid)
                return memberList[i];
        }
        return null;
    }

    public void AddMember(TeamMember member)
    {
        // Skips null members and role ids that are already present.
        if (member != null && !IsContainMember(member.roleid))
            memberList.Add(member);
    }

    public void RemoveMember(long roleid)
    {
        TeamMember member = GetMemberById(roleid);
        if (member != null)
            memberList.Remove(member);
    }

    public void RefreshMember(long roleid, byte level, long leagueId, byte prof)
    {
        TeamMember member = GetMemberById(roleid);
        // An unknown role id changes nothing.
        if (member == null)
            return;
        member.level = level;
        member.league_id = leagueId;
        member.prof = prof;
    }

    /// <summary>
    /// The list replaces the members kept.
    /// </summary>
    public void TeamUpdata(long teamId, long leaderId, Team_Type type, RpcDataVector<TeamMember> members)
    {
        mTeamId = teamId;
        mLeaderId = leaderId;
        TeamType = type;
        memberList.Clear();
        // Copies the members exactly as received, without the duplicate check that AddMember
        // applies.
        for (int i = 0; i < members.Count; i++)
        {
            memberList.Add(members[i]);
        }
    }

    public void Dismiss()
    {
        memberList.Clear();
        // The team id and TeamType keep their values.
        mLeaderId = 0;
    }
}
