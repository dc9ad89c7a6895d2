// Stands in for the game server's link: the team platform (dungeon and arena sign-ups, the match
// found and its answer).
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // A sign-up is matched at once: one role is enough for a match.
    private void OnPlatformRegister(PlatformRegister p)
    {
        PlatformRegister_Re re = new PlatformRegister_Re();
        re.roleid = mRole.id;
        re.platform_type = p.platform_type;
        re.tid = p.tid;
        re.random_register = p.random_register;
        re.member_list = new RpcDataVector<PlatformMemberInfo>();
        bool known = mWorld != null && mWorld.PlatformInstance(p.platform_type, p.tid) > 0;
        re.retcode = known ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_PLATFORM_FAIL_MAX;
        Send(re);
        if (!known)
        {
            return;
        }
        mRole.platform_tid = p.tid;
        PlatformTeamInvite invite = new PlatformTeamInvite();
        invite.roleid = mRole.id;
        invite.platform_type = p.platform_type;
        invite.tid = p.tid;
        invite.wait_team_id = mRole.id;
        invite.timeout = 30;
        invite.member_list = new RpcDataVector<PlatformMemberInfo>();
        invite.member_list.Add(Member(mRole));
        Send(invite);
    }

    private void OnPlatformCancel(PlatformCancel p)
    {
        mRole.platform_tid = 0;
        SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER);
    }

    // Accepting the match enters the role into the instance, and the sign-up ends; refusing ends it.
    private void OnPlatformTeamInviteRe(PlatformTeamInvite_Re p)
    {
        if (mWorld == null || mRole.platform_tid == 0 || mRole.platform_tid != p.tid)
        {
            return;
        }
        mRole.platform_tid = 0;
        if (p.retcode != 0)
        {
            SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER);
            return;
        }
        PlatformTeamInviteStatusNotify status = new PlatformTeamInviteStatusNotify();
        status.roleid = mRole.id;
        status.platform_type = p.platform_type;
        status.tid = p.tid;
        status.wait_team_id = p.wait_team_id;
        status.accept_list = new RpcDataVector<PlatformMemberInfo>();
        status.accept_list.Add(Member(mRole));
        status.wait_list = new RpcDataVector<PlatformMemberInfo>();
        Send(status);
        SendPlatformCancel(p.platform_type, p.tid, (int)NET_ERROR.ERR_SUCCESS);
        mWorld.EnterInstance(p.tid, mWorld.PlatformInstance(p.platform_type, p.tid));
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

    private static PlatformMemberInfo Member(GSRole role)
    {
        PlatformMemberInfo member = new PlatformMemberInfo();
        member.accountid = new Octets();
        member.roleid = role.id;
        member.name = new Octets(System.Text.Encoding.Unicode.GetBytes(role.name));
        member.level = (byte)role.level;
        member.prof = role.prof;
        member.gender = role.gender;
        return member;
    }

    // The role's arena record, and its rank among all roles by arena wins.
    private void OnGetArenaInfo(GetArenaInfo p)
    {
        GetArenaInfo_Re re = new GetArenaInfo_Re();
        re.roleid = mRole.id;
        re.arena_rank = 1;
        foreach (GSAccount account in mStore.accounts)
        {
            re.arena_rank += account.roles.FindAll(r => r.arena_win > mRole.arena_win).Count;
        }
        re.arena_day_win = mRole.arena_win;
        re.arena_day_total = mRole.arena_total;
        re.arena_week_win = mRole.arena_win;
        re.arena_week_total = mRole.arena_total;
        Send(re);
    }

    // A page of a ranking: the roles kept, by arena wins for the arena's rankings, else by level and
    // experience.
    private void OnGetIntimeTop(GetIntimeTop p)
    {
        const int PAGE_SIZE = 20;
        bool arena = p.tid == DlgRankPlayerArena.RANK_ID || p.tid == DlgRank3V3.RANK_ID;
        System.Collections.Generic.List<GSRole> roles = new System.Collections.Generic.List<GSRole>();
        foreach (GSAccount account in mStore.accounts)
        {
            roles.AddRange(account.roles.FindAll(r => r.status == UELogin.RoleStatus.NORMAL));
        }
        roles.Sort((a, b) => arena ? b.arena_win.CompareTo(a.arena_win)
            : (a.level != b.level ? b.level.CompareTo(a.level) : b.exp.CompareTo(a.exp)));
        GetIntimeTop_Re re = new GetIntimeTop_Re();
        re.tid = p.tid;
        re.pageid = p.pageid;
        re.maxsize = roles.Count;
        re.selfrank = roles.IndexOf(mRole) + 1;
        re.items = new RpcDataVector<TopItem>();
        for (int i = p.pageid * PAGE_SIZE; i >= 0 && i < roles.Count && i < (p.pageid + 1) * PAGE_SIZE; i++)
        {
            TopItem item = new TopItem();
            item.roleid = roles[i].id;
            item.name = new Octets(System.Text.Encoding.Unicode.GetBytes(roles[i].name));
            item.prof = roles[i].prof;
            item.gender = roles[i].gender;
            item.value = arena ? roles[i].arena_win : roles[i].level;
            item.value2 = roles[i].exp;
            re.items.Add(item);
        }
        Send(re);
    }
}
