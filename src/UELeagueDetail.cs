/*
 * Holds a league's member list and join request list as MarshalData. The Set…List methods replace
 * each list whole, and the member methods edit entries one at a time by role id. It also keeps the
 * league's full info once that has come. Member edits act only on entries that are
 * LeagueMemberInfo, and lookups are linear scans that return the first match.
 */
using System.Collections.Generic;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// What is known of a league beyond its brief info: the members and the join requests.
/// </summary>
public class UELeagueDetail
{
    private List<MarshalData> mMembers = new List<MarshalData>();
    private List<MarshalData> mApplies = new List<MarshalData>();

    public List<MarshalData> GetMembers()
    {
        return mMembers;
    }

    public List<MarshalData> GetApplies()
    {
        return mApplies;
    }

    public void SetLeagueMemberList<T>(RpcDataVector<T> members) where T : MarshalData, new()
    {
        // Clearing first makes the incoming vector replace the list rather than extend it.
        mMembers.Clear();
        for (int i = 0; i < members.Count; i++)
        {
            mMembers.Add(members[i]);
        }
    }

    public void SetLeagueApplyList<T>(RpcDataVector<T> applies) where T : MarshalData, new()
    {
        mApplies.Clear();
        for (int i = 0; i < applies.Count; i++)
        {
            mApplies.Add(applies[i]);
        }
    }

    // The league's whole info, when it came (the host's own league).
    private LeagueInfo mLeagueInfo;

    public void SetLeagueInfo(LeagueInfo info)
    {
        mLeagueInfo = info;
    }

    public LeagueInfo GetLeagueInfo()
    {
        return mLeagueInfo;
    }

    public LeagueMemberInfo GetLeagueMemberInfo(long roleid)
    {
        for (int i = 0; i < mMembers.Count; i++)
        {
            // Entries of any other type are skipped, so a list filled with other MarshalData finds
            // no member.
            LeagueMemberInfo m = mMembers[i] as LeagueMemberInfo;
            if (m != null && m.roleid == roleid)
                return m;
        }
        return null;
    }

    /// <summary>
    /// A new member; one already known is replaced.
    /// </summary>
    public void AddMember(LeagueMemberInfo member)
    {
        if (member == null)
            return;
        // Removing the old record first keeps a single record per role id; the new record goes to
        // the end of the list.
        LeagueMemberInfo old = GetLeagueMemberInfo(member.roleid);
        if (old != null)
            mMembers.Remove(old);
        mMembers.Add(member);
    }

    public void RemoveMember(long roleid)
    {
        LeagueMemberInfo old = GetLeagueMemberInfo(roleid);
        if (old != null)
            mMembers.Remove(old);
    }

    public void SetCaste(long roleid, int caste)
    {
        LeagueMemberInfo m = GetLeagueMemberInfo(roleid);
        // The caste is cast to byte, so values above 255 wrap around.
        if (m != null)
            m.caste = (byte)caste;
    }

    /// <summary>
    /// What changed of a member goes into its record.
    /// </summary>
    public void SyncMemberInfo(LeagueMemberChangeInfo change)
    {
        if (change == null)
            return;
        LeagueMemberInfo m = GetLeagueMemberInfo(change.roleid);
        // Changes for a role not in the list are dropped, not added as a new member.
        if (m == null)
            return;
        m.level = change.level;
        m.offline_time = change.offline_time;
        m.caste = change.caste;
        m.status = change.status;
        m.contribution = change.contribution;
        m.contribution_total = change.contribution_total;
    }

    public void SetReputation(Octets reputation)
    {
        // Without the full league info, the reputation is dropped.
        if (mLeagueInfo != null)
            mLeagueInfo.reputation = reputation;
    }
}
