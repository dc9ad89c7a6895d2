// Stands in for the game server's link: the team platform (dungeon and arena sign-ups, the match
// found and its answer), the arena's record, the rankings, the camps, and a duel or hug asked of the
// role.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // A sign-up refused: the role's entries to the dungeon are used up for the day.
    private const int ERR_ENTER_TIMES = 377;
    // The two camps a role may join.
    private const byte CAMP_A = 1;
    private const byte CAMP_B = 2;

    // A sign-up is matched at once: one role is enough for a match, and the members of his team in
    // the world are matched with him; a dungeon whose entries the role used up today is refused.
    private void OnPlatformRegister(PlatformRegister p)
    {
        PlatformRegister_Re re = new PlatformRegister_Re();
        re.roleid = mRole.id;
        re.platform_type = p.platform_type;
        re.tid = p.tid;
        re.random_register = p.random_register;
        re.member_list = new RpcDataVector<PlatformMemberInfo>();
        bool known = Templates.InstanceOf(p.tid) > 0;
        re.retcode = known ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_PLATFORM_FAIL_MAX;
        if (known && mWorld != null && !mWorld.CanEnter(p.tid))
        {
            known = false;
            re.retcode = ERR_ENTER_TIMES;
            re.err_role = mRole.id;
        }
        Send(re);
        if (!known)
        {
            return;
        }
        List<GSLink> matched = MatchedLinks();
        PlatformTeamInvite invite = new PlatformTeamInvite();
        invite.platform_type = p.platform_type;
        invite.tid = p.tid;
        invite.wait_team_id = mRole.id;
        invite.timeout = 30;
        invite.member_list = new RpcDataVector<PlatformMemberInfo>();
        foreach (GSLink link in matched)
        {
            invite.member_list.Add(PlatformMember(link.Role));
        }
        foreach (GSLink link in matched)
        {
            link.Role.platform_tid = p.tid;
            invite.roleid = link.Role.id;
            link.Send(invite);
        }
    }

    // The role, with the members of his team in the world.
    private List<GSLink> MatchedLinks()
    {
        GSTeam team = mStore.TeamOf(mRole.id);
        List<GSLink> matched = team == null ? new List<GSLink>() : mServer.LinksOf(team.members);
        matched.Remove(this);
        matched.Insert(0, this);
        return matched;
    }

    private void OnPlatformCancel(PlatformCancel p)
    {
        mRole.platform_tid = 0;
        SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER);
    }

    // Accepting the match enters the role into the instance and ends his sign-up; he and those matched
    // with him still waiting are told who has accepted (the matched no longer waiting). Refusing ends
    // the sign-up of all of them, the others told who refused.
    private void OnPlatformTeamInviteRe(PlatformTeamInvite_Re p)
    {
        if (mWorld == null || mRole.platform_tid == 0 || mRole.platform_tid != p.tid)
        {
            return;
        }
        mRole.platform_tid = 0;
        List<GSLink> matched = MatchedLinks();
        List<GSLink> waiting = matched.FindAll(l => l.Role.platform_tid == p.tid);
        if (p.retcode != 0)
        {
            SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER);
            PlatformTeamInviteRejectNotify reject = new PlatformTeamInviteRejectNotify();
            reject.rejector_id = mRole.id;
            reject.platform_type = p.platform_type;
            reject.tid = p.tid;
            reject.wait_team_id = p.wait_team_id;
            foreach (GSLink link in waiting)
            {
                link.Role.platform_tid = 0;
                reject.roleid = link.Role.id;
                link.Send(reject);
                link.SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER);
            }
            return;
        }
        PlatformTeamInviteStatusNotify status = new PlatformTeamInviteStatusNotify();
        status.platform_type = p.platform_type;
        status.tid = p.tid;
        status.wait_team_id = p.wait_team_id;
        status.accept_list = new RpcDataVector<PlatformMemberInfo>();
        status.wait_list = new RpcDataVector<PlatformMemberInfo>();
        foreach (GSLink link in matched)
        {
            (waiting.Contains(link) ? status.wait_list : status.accept_list).Add(PlatformMember(link.Role));
        }
        waiting.Insert(0, this);
        foreach (GSLink link in waiting)
        {
            status.roleid = link.Role.id;
            link.Send(status);
        }
        SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_SUCCESS);
        mWorld.EnterInstance(p.tid, Templates.InstanceOf(p.tid));
    }

    private void SendPlatformCancel(int platform, int tid, int retcode)
    {
        PlatformCancel_Re re = new PlatformCancel_Re();
        re.retcode = retcode;
        re.roleid = mRole.id;
        re.platform_type = platform;
        re.tid = tid;
        Send(re);
    }

    private static PlatformMemberInfo PlatformMember(GSRole role)
    {
        PlatformMemberInfo member = new PlatformMemberInfo();
        member.accountid = new Octets();
        member.roleid = role.id;
        member.name = UEDataUtil.MarshalString(role.name);
        member.level = (byte)role.level;
        member.prof = role.prof;
        member.gender = role.gender;
        return member;
    }

    // The role's rank among all roles by arena wins.
    public int ArenaRank()
    {
        return 1 + mStore.Roles().FindAll(r => r.arena_win > mRole.arena_win).Count;
    }

    // The other side of the role's arena fight: the role ranked nearest above him by arena wins, or
    // the highest below when none is above; his team's members are on his side. 0 when there is none.
    public long ArenaOpponent()
    {
        GSTeam team = mStore.TeamOf(mRole.id);
        List<GSRole> others = AllRoles().FindAll(r => r.id != mRole.id && (team == null || !team.members.Contains(r.id)));
        others.Sort((a, b) => a.arena_win - b.arena_win);
        GSRole above = others.Find(r => r.arena_win > mRole.arena_win);
        return above != null ? above.id : others.Count > 0 ? others[others.Count - 1].id : 0;
    }

    // The role's arena record, and its rank.
    private void OnGetArenaInfo(GetArenaInfo p)
    {
        GetArenaInfo_Re re = new GetArenaInfo_Re();
        re.roleid = mRole.id;
        re.arena_rank = ArenaRank();
        re.arena_day_win = mRole.arena_win;
        re.arena_day_total = mRole.arena_total;
        re.arena_week_win = mRole.arena_win;
        re.arena_week_total = mRole.arena_total;
        Send(re);
    }

    // The role's arena fights, the last first, each with its other side, and his wins in a row.
    private void OnGetArenaFights()
    {
        GetPvpladderRecord_Re re = new GetPvpladderRecord_Re();
        re.roleid = mRole.id;
        for (int i = mRole.arena_fights.Count - 1; i >= 0; i--)
        {
            GSArenaFight fight = mRole.arena_fights[i];
            if (fight.won && re.combo == re.events.Count)
            {
                re.combo++;
            }
            PlayerPvpLadderEvent one = new PlayerPvpLadderEvent();
            one.iswin = (sbyte)(fight.won ? 1 : 0);
            one.oldrank = fight.old_rank;
            one.newrank = fight.new_rank;
            one.timestamp = (uint)fight.time;
            GSRole target = mStore.FindRole(fight.target);
            one.target_id = fight.target;
            one.target_name = UEDataUtil.MarshalString(target == null ? string.Empty : target.name);
            re.events.Add(one);
        }
        Send(re);
    }

    // A page of a ranking: the roles kept (the leagues, for the leagues' rankings) by the ranking's
    // value, the higher level first where the values are even.
    private void OnGetIntimeTop(GetIntimeTop p)
    {
        const int PAGE_SIZE = 20;
        bool leagues = p.tid == DlgRankLeague.RANK_ID || p.tid == DlgRankCampLeague.RANK_ID;
        List<TopItem> items = leagues ? LeagueItems(p.tid) : RoleItems(p.tid);
        GSLeague own = mStore.LeagueOf(mRole.id);
        long self = !leagues ? mRole.id : own == null ? 0 : own.id;
        GetIntimeTop_Re re = new GetIntimeTop_Re();
        re.tid = p.tid;
        re.pageid = p.pageid;
        re.maxsize = items.Count;
        re.selfrank = self == 0 ? 0 : items.FindIndex(i => i.roleid == self) + 1;
        re.items = new RpcDataVector<TopItem>();
        for (int i = p.pageid * PAGE_SIZE; i >= 0 && i < items.Count && i < (p.pageid + 1) * PAGE_SIZE; i++)
        {
            re.items.Add(items[i]);
        }
        Send(re);
    }

    private List<GSRole> AllRoles()
    {
        return mStore.Roles().FindAll(r => r.status == UELogin.RoleStatus.NORMAL);
    }

    // A camp's boom (and score) is how many roles joined it.
    private CampScore Camp(byte camp)
    {
        CampScore score = new CampScore();
        score.camp_id = camp;
        score.boom = (uint)AllRoles().FindAll(r => r.camp == camp).Count;
        score.camp_score = score.boom;
        return score;
    }

    private void OnGetAllCampInfo(GetAllCampInfo p)
    {
        GetAllCampInfo_Re re = new GetAllCampInfo_Re();
        re.roleid = mRole.id;
        re.camp_boom_infos = new RpcDataVector<CampBoomInfo>();
        foreach (byte camp in new byte[] { CAMP_A, CAMP_B })
        {
            CampBoomInfo boom = new CampBoomInfo();
            boom.camp_id = camp;
            boom.boom = Camp(camp).boom;
            re.camp_boom_infos.Add(boom);
        }
        Send(re);
    }

    // A role without a camp joins one; the joined camp comes first, then the camps' info.
    private void OnJoinCamp(JoinCamp p)
    {
        JoinCamp_Re re = new JoinCamp_Re();
        re.roleid = mRole.id;
        re.camp_scores = new RpcDataVector<CampScore>();
        re.rewards = new CampRewards();
        if (mRole.camp != 0 || (p.camp_id != CAMP_A && p.camp_id != CAMP_B))
        {
            re.retcode = (uint)NET_ERROR.ERR_PLATFORM_FAIL_MAX;
            Send(re);
            return;
        }
        mRole.camp = p.camp_id;
        mStore.Save();
        re.camp_scores.Add(Camp(p.camp_id));
        Send(re);
        GetCampInfo_Re info = new GetCampInfo_Re();
        info.roleid = mRole.id;
        info.camp_scores = new RpcDataVector<CampScore>();
        info.camp_scores.Add(Camp(CAMP_A));
        info.camp_scores.Add(Camp(CAMP_B));
        info.Camp_rewards = new CampRewards();
        info.end_week = Now() + 7 * 24 * 3600;
        Send(info);
    }

    // The roles of the camps, those of the role's camp first.
    private void OnGetCampRoleRank(GetCampRoleRank p)
    {
        GetCampRoleRank_Re re = new GetCampRoleRank_Re();
        re.roleid = mRole.id;
        re.role_ranks = new RpcDataVector<CampRoleRank>();
        re.my_rank = new CampMyRank();
        List<GSRole> roles = AllRoles().FindAll(r => r.camp != 0);
        roles.Sort((a, b) => (b.camp == mRole.camp).CompareTo(a.camp == mRole.camp));
        for (int i = 0; i < roles.Count; i++)
        {
            CampRoleRank rank = new CampRoleRank();
            rank.rank = (byte)(i + 1);
            rank.camp_id = roles[i].camp;
            rank.prof = roles[i].prof;
            rank.gender = roles[i].gender;
            rank.name = UEDataUtil.MarshalString(roles[i].name);
            re.role_ranks.Add(rank);
            if (roles[i] == mRole)
            {
                re.my_rank.rank = rank.rank;
            }
        }
        Send(re);
    }

    // The role is asked for a duel or a hug by another, whose name he is told first.
    public void AskedBy(string kind, GSRole asker)
    {
        GetPlayerBaseInfo named = new GetPlayerBaseInfo();
        named.roleid = mRole.id;
        named.playerlist = new LongVector();
        named.playerlist.Add(asker.id);
        OnGetPlayerBaseInfo(named);
        mWorld.AskedBy(kind, asker);
    }
}
