// Stands in for the game server's league members: the member list a page at a time, a caste given
// and resigned, a member expelled or leaving, the chair handed over, the castes' rights, and a player
// in sight invited; the members are told of each change.
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // Who invited this role to his league, while the answer is awaited.
    private long mLeagueInviter;

    // A member as the member list and its notices carry him.
    private LeagueMemberInfo MemberInfo(GSLeague league, GSRole role)
    {
        LeagueMemberInfo member = new LeagueMemberInfo();
        member.roleid = role.id;
        member.name = UEDataUtil.MarshalString(role.name);
        member.gender = role.gender;
        member.level = (ushort)role.level;
        member.prof = role.prof;
        member.caste = (byte)league.CasteOf(role.id);
        return member;
    }

    // The rights of each caste below the chairman's.
    private static RpcDataVector<LeagueRightsInfo> Rights(GSLeague league)
    {
        RpcDataVector<LeagueRightsInfo> rights = new RpcDataVector<LeagueRightsInfo>();
        for (int caste = (int)LEAGUE_CASTES.CASTE_NONE; caste < (int)LEAGUE_CASTES.CASTE_CHAIRMAN; caste++)
        {
            long held;
            LeagueRightsInfo info = new LeagueRightsInfo();
            info.caste = (byte)caste;
            info.rights = league.rights.TryGetValue(caste, out held) ? held : 0;
            rights.Add(info);
        }
        return rights;
    }

    // The members' lists take the member's new caste.
    private void MemberSynced(GSLeague league, long roleid)
    {
        GSRole role = mStore.FindRole(roleid);
        LeagueSyncMember sync = new LeagueSyncMember();
        sync.member_change_info.roleid = roleid;
        sync.member_change_info.level = (ushort)role.level;
        sync.member_change_info.caste = (byte)league.CasteOf(roleid);
        mServer.SendTo(league.members, sync);
    }

    // Why the role may not do what the right lets: no league, or no right (the chairman's alone when
    // none is named).
    private NET_ERROR RightRefusal(GSLeague league, LEAGUE_RIGHTS right)
    {
        if (league == null)
        {
            return NET_ERROR.ERR_LEAGUE_NOT_MEMBER;
        }
        return (right == 0 ? league.chairman == mRole.id : league.Can(mRole.id, right)) ? NET_ERROR.ERR_SUCCESS : NET_ERROR.ERR_LEAGUE_NO_RIGHT;
    }

    // Why the role may not act on the target: no league, no right, a target out of the league, or the
    // chairman or himself as the target.
    private NET_ERROR MemberRefusal(GSLeague league, long target, LEAGUE_RIGHTS right)
    {
        NET_ERROR refusal = RightRefusal(league, right);
        if (refusal != NET_ERROR.ERR_SUCCESS)
        {
            return refusal;
        }
        if (!league.members.Contains(target))
        {
            return NET_ERROR.ERR_LEAGUE_NOT_MEMBER;
        }
        return target == league.chairman || target == mRole.id ? NET_ERROR.ERR_LEAGUE_NO_RIGHT : NET_ERROR.ERR_SUCCESS;
    }

    // The role's league's members, a page of them in the order they joined.
    private void OnGetLeagueMemberInfo(GetLeagueMemberInfo p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        GetLeagueMemberInfo_Re re = new GetLeagueMemberInfo_Re();
        re.roleid = mRole.id;
        if (league != null)
        {
            re.page_total = (uint)Math.Max(1, (league.members.Count + LEAGUE_PAGE_SIZE - 1) / LEAGUE_PAGE_SIZE);
            re.page = Math.Min(p.page, re.page_total - 1);
            int first = (int)re.page * LEAGUE_PAGE_SIZE;
            foreach (GSRole role in mStore.FindRoles(league.members.GetRange(first, Math.Min(LEAGUE_PAGE_SIZE, league.members.Count - first))))
            {
                re.members.Add(MemberInfo(league, role));
            }
        }
        Send(re);
    }

    // A member with the right gives another a caste below the chairman's.
    private void OnLeagueCommission(LeagueCommission p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueCommission_Re re = new LeagueCommission_Re();
        re.roleid = mRole.id;
        re.target_player_id = p.target_player_id;
        re.caste = p.caste;
        NET_ERROR refusal = MemberRefusal(league, p.target_player_id, LEAGUE_RIGHTS.RIGHT_COMMISSION);
        re.retcode = (uint)(refusal == NET_ERROR.ERR_SUCCESS && p.caste >= (byte)LEAGUE_CASTES.CASTE_CHAIRMAN ? NET_ERROR.ERR_LEAGUE_NO_RIGHT : refusal);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.castes[p.target_player_id] = p.caste;
        mStore.Save();
        Send(re);
        MemberSynced(league, p.target_player_id);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CASTE_CHANGED, mRole.id, p.target_player_id, LeagueData());
    }

    // A member with the right expels another, who is told and leaves.
    private void OnLeagueExpel(LeagueExpel p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueExpel_Re re = new LeagueExpel_Re();
        re.roleid = mRole.id;
        re.target_player_id = p.target_player_id;
        re.retcode = (uint)MemberRefusal(league, p.target_player_id, LEAGUE_RIGHTS.RIGHT_EXPEL);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.members.Remove(p.target_player_id);
        league.castes.Remove(p.target_player_id);
        mStore.Save();
        Send(re);
        NotifyLeagueKickout kickout = new NotifyLeagueKickout();
        kickout.roleid = p.target_player_id;
        mServer.SendTo(new List<long> { p.target_player_id }, kickout);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_MEMBER_QUIT, p.target_player_id, 0, LeagueData());
    }

    // The chairman hands the chair to a member and holds a reserve's caste.
    private void OnLeagueDemise(LeagueDemise p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueDemise_Re re = new LeagueDemise_Re();
        re.roleid = mRole.id;
        re.target_player_id = p.target_player_id;
        re.retcode = (uint)MemberRefusal(league, p.target_player_id, 0);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.chairman = p.target_player_id;
        league.castes.Remove(p.target_player_id);
        league.castes.Remove(mRole.id);
        mStore.Save();
        Send(re);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DEMISED, mRole.id, p.target_player_id, LeagueData());
    }

    // Giving up a caste or the league: a member may; the chairman hands the chair over first.
    private NET_ERROR StayingRefusal(GSLeague league)
    {
        if (league == null)
        {
            return NET_ERROR.ERR_LEAGUE_NOT_MEMBER;
        }
        return league.chairman == mRole.id ? NET_ERROR.ERR_LEAGUE_CHAIRMAN_STAYS : NET_ERROR.ERR_SUCCESS;
    }

    // A member gives up his caste; the chairman hands the chair over first.
    private void OnLeagueResign(LeagueResign p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueResign_Re re = new LeagueResign_Re();
        re.roleid = mRole.id;
        re.retcode = (uint)StayingRefusal(league);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.castes[mRole.id] = (int)LEAGUE_CASTES.CASTE_NONE;
        mStore.Save();
        Send(re);
        MemberSynced(league, mRole.id);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RESIGN, mRole.id, 0, LeagueData());
    }

    // A member leaves his league; the chairman hands the chair over first.
    private void OnWithdrawLeague(WithdrawLeague p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        WithdrawLeague_Re re = new WithdrawLeague_Re();
        re.roleid = mRole.id;
        re.retcode = (uint)StayingRefusal(league);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.members.Remove(mRole.id);
        league.castes.Remove(mRole.id);
        mStore.Save();
        Send(re);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_MEMBER_QUIT, mRole.id, 0, LeagueData());
    }

    // The chairman sets the rights of the castes below his; the members' windows take them.
    private void OnLeagueModifyRights(LeagueModifyRights p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueModifyRights_Re re = new LeagueModifyRights_Re();
        re.roleid = mRole.id;
        re.retcode = (uint)ChairmanRefusal(league);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        foreach (LeagueRightsInfo rights in p.rights)
        {
            if (rights.caste < (byte)LEAGUE_CASTES.CASTE_CHAIRMAN)
            {
                league.rights[rights.caste] = rights.rights;
            }
        }
        mStore.Save();
        re.rights = Rights(league);
        mServer.SendTo(league.members, re);
    }

    // A member with the right invites a player in the world and in no league, whose client asks him.
    private void OnLeagueInvite(LeagueInvite p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        GSLink link = mServer.FindLink(p.target_player_id);
        LeagueInvite_Re re = new LeagueInvite_Re();
        re.roleid = mRole.id;
        re.target_player_id = p.target_player_id;
        NET_ERROR refusal = RightRefusal(league, LEAGUE_RIGHTS.RIGHT_INVITE);
        if (refusal != NET_ERROR.ERR_SUCCESS)
        {
            re.retcode = (uint)refusal;
        }
        else if (link == null)
        {
            re.retcode = (uint)NET_ERROR.ERR_PLATFORM_TEAM_ROLE_OFFLINE;
        }
        else if (mStore.LeagueOf(p.target_player_id) != null)
        {
            re.retcode = (uint)NET_ERROR.ERR_LEAGUE_ALREADY_IN;
        }
        Send(re);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            return;
        }
        link.mLeagueInviter = mRole.id;
        NotifyLeagueInvite notify = new NotifyLeagueInvite();
        notify.roleid = p.target_player_id;
        notify.inviter_id = mRole.id;
        notify.inviter_name = UEDataUtil.MarshalString(mRole.name);
        notify.inviter_level = (byte)mRole.level;
        notify.inviter_prof = mRole.prof;
        notify.inviter_gender = mRole.gender;
        notify.league_id = league.id;
        notify.league_name = UEDataUtil.MarshalString(league.name);
        link.Send(notify);
    }

    // The invited answers: one who agrees joins and gets his league, its members told.
    private void OnAgreeJoinLeague(AgreeJoinLeague p)
    {
        GSLeague league = mStore.leagues.Find(l => l.id == p.league_id);
        AgreeJoinLeague_Re re = new AgreeJoinLeague_Re();
        re.roleid = mRole.id;
        re.agree = p.agree;
        if (league == null || mLeagueInviter != p.inviter_id || !league.members.Contains(p.inviter_id))
        {
            re.retcode = (uint)NET_ERROR.ERR_LEAGUE_NO_INVITE;
        }
        else if (mStore.LeagueOf(mRole.id) != null)
        {
            re.retcode = (uint)NET_ERROR.ERR_LEAGUE_ALREADY_IN;
        }
        mLeagueInviter = 0;
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS || p.agree != 1)
        {
            Send(re);
            return;
        }
        league.members.Add(mRole.id);
        mStore.Save();
        Send(re);
        Joined(league);
        LeagueAddMember added = new LeagueAddMember();
        added.member_info = MemberInfo(league, mRole);
        mServer.SendTo(league.members.FindAll(m => m != mRole.id), added);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_JOINED_BY_REQUEST, p.inviter_id, mRole.id, LeagueData());
    }
}
