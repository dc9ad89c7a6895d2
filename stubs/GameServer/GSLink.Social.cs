// Stands in for the game server's social part: chat relayed between the players in the world,
// each role's friends, black list, foes and mails, the roles in sight, the teams, the couples and the
// leagues.
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The invite a client is asked to answer (LANRAREL.IO.TeamInviteRqst).
    private const int TEAM_INVITE_RQST = 606;
    // The team's answer when the invitee refused.
    private const int TEAM_REFUSED = 102;
    // The state bit of a team's member (UEElsePlayer reads it, and 1 << 17 for the leader).
    private const ulong TEAM_MEMBER_STATE = 1ul << 16;

    // How long the wedding parade rides.
    private const int PARADE_SECONDS = 60;

    // Leagues listed on a page.
    private const int LEAGUE_PAGE_SIZE = 10;
    // The monster template of the boss a league calls: no data names a league's boss, so the
    // stand-in has one, which every league calls.
    private const uint LEAGUE_BOSS_TID = 8002;

    // The proposals a client is asked to answer (LANRAREL.IO.GetEngagedNotify, GetMarriedNotify).
    private const int ENGAGED_NOTIFY = 872;
    private const int MARRIED_NOTIFY = 884;
    // UEPrtclMarry's COUPLE_HANDLE: why the couple's info is sent.
    private const int COUPLE_ENGAGE = 1;
    private const int COUPLE_REMOVE_ENGAGEMENT = 2;
    private const int COUPLE_LOGIN_ON = 6;
    private const int COUPLE_MARRY = 7;
    private const int COUPLE_DIVORCE = 10;
    // The proposer's answer when the other said no.
    private const int ERR_PROPOSAL_REFUSED = 881;

    // Who invited this role to his team, while the answer is awaited.
    private long mInviter;
    // Who proposed to this role, while the answer is awaited.
    private long mProposer;

    // A line said on a channel goes to the sender's team or league (he alone when he has none),
    // else to everyone in the world, the sender among them.
    private void OnPublicChat(PublicChat p)
    {
        PublicChat_Re re = new PublicChat_Re();
        re.roleid = mRole.id;
        re.channel = p.channel;
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
        WorldChat chat = new WorldChat();
        chat.channel = p.channel;
        chat.roleid = mRole.id;
        chat.name = UEDataUtil.MarshalString(mRole.name);
        chat.msg = p.msg;
        chat.data = mWorld == null ? p.data : mWorld.ChatData(p.data);
        GSTeam team = mStore.TeamOf(mRole.id);
        GSLeague league = mStore.LeagueOf(mRole.id);
        if (p.channel == (byte)UENetDef.ChatChannel.TEAM)
        {
            mServer.SendTo(team == null ? new List<long> { mRole.id } : team.members, chat);
        }
        else if (p.channel == (byte)UENetDef.ChatChannel.LEAGUE)
        {
            mServer.SendTo(league == null ? new List<long> { mRole.id } : league.members, chat);
        }
        else
        {
            mServer.Broadcast(chat);
        }
    }

    // A private line is kept and goes to the named role, when he is in the world.
    private void OnPrivateChat(PrivateChat p)
    {
        GSRole dst = mStore.FindRole(p.dst_roleid) ?? mStore.FindRole(UEDataUtil.UnmarshalString(p.dst_name));
        GSLink link = dst == null ? null : mServer.FindLink(dst.id);
        if (dst != null)
        {
            Keep(dst, p, link != null);
        }
        if (link == null)
        {
            return;
        }
        p.src_roleid = mRole.id;
        p.src_name = UEDataUtil.MarshalString(mRole.name);
        p.dst_roleid = dst.id;
        link.Send(p);
    }

    // 1 while the role is in the world.
    private sbyte Online(GSRole role)
    {
        return (sbyte)(mServer.FindLink(role.id) != null ? 1 : 0);
    }

    private FriendInfo Friend(GSRole role)
    {
        FriendInfo info = new FriendInfo();
        info.roleid = role.id;
        info.name = UEDataUtil.MarshalString(role.name);
        info.level = (byte)role.level;
        info.prof = role.prof;
        info.gender = role.gender;
        info.world_tid = role.world_tid;
        info.line_id = FIRST_LINE;
        info.blonline = Online(role);
        info.bltwoway = (sbyte)(role.friends.Contains(mRole.id) ? 1 : 0);
        return info;
    }

    private void OnGetMailAndFriend(GetMailAndFriend p)
    {
        GetMailAndFriend_Re re = new GetMailAndFriend_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        re.friend_ver = p.friend_ver + 1;
        re.black_count = mRole.black_list.Count;
        re.unread_mail_count = Mails().FindAll(m => !m.read).Count;
        foreach (GSRole friend in mStore.FindRoles(mRole.friends))
        {
            re.friends.Add(Friend(friend));
        }
        foreach (GSMessage line in mRole.messages.FindAll(m => !m.read))
        {
            re.messages.Add(Message(line, line.sender, MsgOrientation.IN));
        }
        Send(re);
    }

    // By name from the chat window (dst_roleid -1), else by id.
    private void OnAddFriend(AddFriend p)
    {
        GSRole friend = p.dst_roleid > 0 ? mStore.FindRole(p.dst_roleid) : mStore.FindRole(UEDataUtil.UnmarshalString(p.name));
        AddFriend_Re re = new AddFriend_Re();
        re.src_roleid = mRole.id;
        if (friend == null || friend.id == mRole.id)
        {
            re.retcode = (int)(friend == null ? NET_ERROR.ERR_ROLE_NOT_EXIST : NET_ERROR.ERR_FRIEND_SELF);
            re.friendinfo = new FriendInfo();
            Send(re);
            return;
        }
        Move(friend.id, mRole.black_list, mRole.friends);
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.friendinfo = Friend(friend);
        Send(re);
    }

    private void OnDelFriend(DelFriend p)
    {
        Move(p.dst_roleid, mRole.friends, null);
        DelFriend_Re re = new DelFriend_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.src_roleid = mRole.id;
        re.dst_roleid = p.dst_roleid;
        Send(re);
    }

    // A role leaves one of this role's lists and, when another is given, stands on that one.
    private void Move(long id, List<long> from, List<long> to)
    {
        from.Remove(id);
        if (to != null && !to.Contains(id))
        {
            to.Add(id);
        }
        mStore.Save();
    }

    private BlackInfo Black(GSRole role)
    {
        BlackInfo info = new BlackInfo();
        info.roleid = role.id;
        info.name = UEDataUtil.MarshalString(role.name);
        info.level = (byte)role.level;
        info.prof = role.prof;
        info.gender = role.gender;
        info.blonline = Online(role);
        return info;
    }

    // A black-listed role is no friend any more.
    private void OnAddToBlackList(AddToBlackList p)
    {
        GSRole black = mStore.FindRole(p.dst_roleid);
        if (black == null)
        {
            return;
        }
        Move(black.id, mRole.friends, mRole.black_list);
        AddToBlackList_Re re = new AddToBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.blackinfo = Black(black);
        Send(re);
    }

    private void OnDelFromBlackList(DelFromBlackList p)
    {
        Move(p.dst_roleid, mRole.black_list, null);
        DelFromBlackList_Re re = new DelFromBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
    }

    private void OnGetBlackList()
    {
        GetBlackList_Re re = new GetBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.value = new RpcDataVector<BlackInfo>();
        foreach (GSRole black in mStore.FindRoles(mRole.black_list))
        {
            re.value.Add(Black(black));
        }
        Send(re);
    }

    private void OnGetEnemyList()
    {
        GetEnemyList_Re re = new GetEnemyList_Re();
        re.retcode = 0;
        re.value = new RpcDataVector<EnemyInfo>();
        foreach (GSRole foe in mStore.FindRoles(mRole.foes))
        {
            EnemyInfo info = new EnemyInfo();
            info.roleid = foe.id;
            info.name = UEDataUtil.MarshalString(foe.name);
            info.level = (byte)foe.level;
            info.prof = foe.prof;
            info.gender = foe.gender;
            info.blonline = Online(foe);
            info.world_tid = foe.world_tid;
            info.line_id = FIRST_LINE;
            re.value.Add(info);
        }
        Send(re);
    }

    // The role's box: the mails sent to him.
    private List<GSMail> Mails()
    {
        return mRole.mails;
    }

    // A player's mail goes into the receiver's box (found by id, else by name), and the receiver in
    // the world is told of it.
    private void OnPlayerSendMail(PlayerSendMail p)
    {
        GSRole receiver = p.receiver != 0 ? mStore.FindRole(p.receiver) : mStore.FindRole(UEDataUtil.UnmarshalString(p.receiver_name));
        PlayerSendMail_Re re = new PlayerSendMail_Re();
        re.roleid = mRole.id;
        re.receiver = p.receiver;
        re.attach_obj_pos = -1;
        if (receiver == null || receiver == mRole)
        {
            re.retcode = receiver == null ? (int)NET_ERROR.ERR_ROLE_NOT_EXIST : (int)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        GSMail mail = new GSMail();
        mail.id = ++receiver.next_mail_id;
        mail.sender = mRole.id;
        mail.sender_name = mRole.name;
        mail.title = UEDataUtil.UnmarshalString(p.title);
        mail.context = UEDataUtil.UnmarshalString(p.context);
        mail.send_time = Now();
        receiver.mails.Add(mail);
        mStore.Save();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
        AnnounceNewMail announce = new AnnounceNewMail();
        announce.roleid = receiver.id;
        announce.mail_ids.Add(mail.id);
        announce.unread_count = receiver.mails.FindAll(m => !m.read).Count;
        mServer.SendTo(new List<long> { receiver.id }, announce);
    }

    private void OnGetMailList()
    {
        GetMailList_Re re = new GetMailList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        foreach (GSMail mail in Mails())
        {
            re.mail_list.Add(mail.Header(mRole.id));
        }
        Send(re);
    }

    private void OnGetMail(GetMail p)
    {
        GSMail mail = Mails().Find(m => m.id == p.mail_id);
        GetMail_Re re = new GetMail_Re();
        re.roleid = mRole.id;
        if (mail == null)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        mail.read = true;
        mStore.Save();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.mail = mail.Full(mRole.id);
        Send(re);
    }

    // The attachment goes into the pack, which the client is sent again.
    private bool TakeAttach(GSMail mail)
    {
        if (mail == null || mail.attach_tid == 0 || mWorld == null)
        {
            return false;
        }
        mWorld.GiveItem(mail.attach_tid, mail.attach_count);
        mail.attach_tid = 0;
        mail.attach_count = 0;
        return true;
    }

    private void OnGetMailAttach(GetMailAttach p)
    {
        GetMailAttach_Re re = new GetMailAttach_Re();
        re.mail_id = p.mail_id;
        re.new_receiver = mRole.id;
        re.retcode = TakeAttach(Mails().Find(m => m.id == p.mail_id)) ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_ROLE_FORBID;
        mStore.Save();
        Send(re);
    }

    // The mails whose attachments are taken are gone, as the client takes them off its list.
    private void OnGetAllMailAttach()
    {
        GetAllMailAttach_Re re = new GetAllMailAttach_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        foreach (GSMail mail in Mails().FindAll(m => m.attach_tid != 0))
        {
            TakeAttach(mail);
            mRole.mails.Remove(mail);
            re.mail_ids.Add(mail.id);
        }
        mStore.Save();
        Send(re);
    }

    // A role entering the world is told his team, couple, league and the lines that waited for him; the
    // roles in the same world see each other, each told of the other entering, and his friends are told.
    private void Entered()
    {
        NotifyNewMessages();
        TellFriends();
        GSTeam team = mStore.TeamOf(mRole.id);
        if (team != null)
        {
            SendTeamList(team);
        }
        GSCouple couple = mStore.CoupleOf(mRole.id);
        if (couple != null)
        {
            SendCouple(couple, COUPLE_LOGIN_ON);
        }
        if (mStore.LeagueOf(mRole.id) != null)
        {
            SendLeague(0);
            TellActivities(mStore.LeagueOf(mRole.id));
        }
        foreach (GSLink link in mServer.InWorld())
        {
            if (link != this && link.Role.world_tid == mRole.world_tid)
            {
                link.SendCmd(PlayerEnter(mRole));
                SendCmd(PlayerEnter(link.Role));
            }
        }
    }

    // A role at 0 HP lies dying; one in a team carries the member's bit.
    private UEGSS2CPlayerEnterWorld PlayerEnter(GSRole role)
    {
        UEGSS2CPlayerEnterWorld enter = GSWorld.Make<UEGSS2CPlayerEnterWorld>();
        enter.playerInfo = new InfoPlayer();
        enter.playerInfo.cid = role.id;
        enter.playerInfo.level = role.level;
        enter.playerInfo.profession = role.prof;
        enter.playerInfo.pos = new UnityEngine.Vector3(role.x, role.y, role.z);
        GSLeague league = mStore.LeagueOf(role.id);
        enter.playerInfo.infoState.idLeague = league == null ? 0 : league.id;
        enter.playerInfo.infoState.caste = (byte)(league == null ? LEAGUE_CASTES.CASTE_NONE : league.CasteOf(role.id));
        enter.playerInfo.infoState.state = (role.hp <= 0 ? gp_object_state.G_STATE_DYING : 0)
            | (mStore.teams.Exists(t => t.members.Contains(role.id)) ? TEAM_MEMBER_STATE : 0);
        return enter;
    }

    private TeamMember Member(GSRole role)
    {
        TeamMember member = new TeamMember();
        member.roleid = role.id;
        member.name = UEDataUtil.MarshalString(role.name);
        member.gender = role.gender;
        member.prof = role.prof;
        member.level = (byte)role.level;
        member.line_id = FIRST_LINE;
        return member;
    }

    // Every member in the world is told the team's list.
    private void SendTeamList(GSTeam team)
    {
        TeamListNotify list = new TeamListNotify();
        list.team_id = team.id;
        list.leader_id = team.leader;
        foreach (GSRole role in mStore.FindRoles(team.members))
        {
            list.members.Add(Member(role));
        }
        mServer.SendTo(team.members, list);
    }

    // The invitee, in the world and in no team, is asked; the inviter hears when he refuses.
    private void OnTeamInvite(TeamInvite p)
    {
        GSLink invitee = mServer.FindLink(p.invitee_id);
        bool inTeam = mStore.TeamOf(p.invitee_id) != null;
        if (invitee == null || inTeam || p.invitee_id == mRole.id)
        {
            TeamInvite_Re re = new TeamInvite_Re();
            re.retcode = invitee == null ? (int)NET_ERROR.ERR_PLATFORM_TEAM_ROLE_OFFLINE : inTeam ? (int)NET_ERROR.ERR_TEAM_ALREADY_IN : (int)NET_ERROR.ERR_ROLE_FORBID;
            re.invitee_id = p.invitee_id;
            Send(re);
            return;
        }
        TeamInviteRqstReq req = new TeamInviteRqstReq();
        req.inviter_id = mRole.id;
        req.name = UEDataUtil.MarshalString(mRole.name);
        req.prof = mRole.prof;
        req.level = (byte)mRole.level;
        req.line_id = FIRST_LINE;
        invitee.mInviter = mRole.id;
        invitee.Send(new GSRpc(TEAM_INVITE_RQST, GSRpc.REQUEST | (uint)mRole.id, req));
    }

    // Accepted, the invitee joins the inviter's team (made now when he has none).
    private void OnTeamInviteAnswer(TeamInviteRqstRes res)
    {
        GSLink inviter = mInviter == 0 ? null : mServer.FindLink(mInviter);
        long inviterId = mInviter;
        mInviter = 0;
        if (inviter == null)
        {
            return;
        }
        TeamInvite_Re re = new TeamInvite_Re();
        re.invitee_id = mRole.id;
        re.retcode = res.retcode == 0 ? 0 : TEAM_REFUSED;
        inviter.Send(re);
        if (res.retcode != 0)
        {
            return;
        }
        JoinTeamOf(inviterId, mRole.id);
    }

    // The role joins the team of the one who let him in, made now when he has none; all are told.
    private void JoinTeamOf(long leader, long roleid)
    {
        GSTeam team = mStore.TeamOf(leader);
        if (team == null)
        {
            team = new GSTeam();
            team.id = mStore.next_team_id++;
            team.leader = leader;
            team.members.Add(leader);
            mStore.teams.Add(team);
        }
        team.members.Add(roleid);
        mStore.Save();
        SendTeamList(team);
    }

    // The members, the leaver among them, are told; a team left with one member is dismissed.
    private void OnTeamLeave(TeamLeave p)
    {
        GSTeam team = mStore.teams.Find(t => t.id == p.team_id && t.members.Contains(p.dest_role_id));
        if (team == null)
        {
            return;
        }
        List<long> told = new List<long>(team.members);
        team.members.Remove(p.dest_role_id);
        if (team.leader == p.dest_role_id && team.members.Count > 0)
        {
            team.leader = team.members[0];
        }
        TeamLeave_Re re = new TeamLeave_Re();
        re.team_id = team.id;
        re.leaver_id = p.dest_role_id;
        re.new_leader_id = team.leader;
        re.reason = p.reason;
        mServer.SendTo(told, re);
        if (team.members.Count < 2)
        {
            mStore.teams.Remove(team);
            TeamLeave_Re dismiss = new TeamLeave_Re();
            dismiss.team_id = team.id;
            dismiss.reason = (int)TEAM_LEAVE_REASON.TEAM_LEAVE_REASON_DISMISS;
            mServer.SendTo(team.members, dismiss);
        }
        mStore.Save();
    }

    // The stand-in's console begins a proposal: engaging (the two are single) or marrying (they
    // are engaged to each other); this role's client is asked.
    public string ProposedBy(GSRole requestor, bool marry)
    {
        GSCouple couple = mStore.CoupleOf(requestor.id);
        bool fits = marry
            ? couple != null && couple == mStore.CoupleOf(mRole.id) && couple.status == (sbyte)UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT
            : couple == null && mStore.CoupleOf(mRole.id) == null;
        if (!fits)
        {
            return marry ? "not engaged to each other" : "not both single";
        }
        mProposer = requestor.id;
        if (marry)
        {
            GetMarriedNotifyReq req = new GetMarriedNotifyReq();
            req.requestor = requestor.id;
            req.target = mRole.id;
            Send(new GSRpc(MARRIED_NOTIFY, GSRpc.REQUEST | (uint)requestor.id, req));
        }
        else
        {
            GetEngagedNotifyReq req = new GetEngagedNotifyReq();
            req.requestor = requestor.id;
            req.target = mRole.id;
            Send(new GSRpc(ENGAGED_NOTIFY, GSRpc.REQUEST | (uint)requestor.id, req));
        }
        return "asked " + mRole.name;
    }

    // A yes (0) engages the two, or marries the engaged; the proposer in the world hears the answer.
    private void OnProposalAnswer(int type, MarshalData result)
    {
        GSRole proposer = mProposer == 0 ? null : mStore.FindRole(mProposer);
        mProposer = 0;
        int answer = type == ENGAGED_NOTIFY ? ((GetEngagedNotifyRes)result).retcode : ((GetMarriedNotifyRes)result).retcode;
        GSLink proposerLink = proposer == null ? null : mServer.FindLink(proposer.id);
        int retcode = answer == 0 ? (int)NET_ERROR.ERR_SUCCESS : ERR_PROPOSAL_REFUSED;
        if (proposerLink != null && type == ENGAGED_NOTIFY)
        {
            GetEngagedResponse re = new GetEngagedResponse();
            re.retcode = retcode;
            re.requestor = proposer.id;
            re.target = mRole.id;
            proposerLink.Send(re);
        }
        else if (proposerLink != null)
        {
            GetMarriedResponse re = new GetMarriedResponse();
            re.retcode = retcode;
            re.requestor = proposer.id;
            re.target = mRole.id;
            proposerLink.Send(re);
        }
        if (proposer == null || answer != 0)
        {
            return;
        }
        GSCouple couple = mStore.CoupleOf(mRole.id);
        if (type == ENGAGED_NOTIFY && couple == null)
        {
            couple = new GSCouple();
            couple.id = mStore.next_couple_id++;
            bool proposerIsMan = proposer.gender == 0 || mRole.gender != 0;
            couple.husband = proposerIsMan ? proposer.id : mRole.id;
            couple.wife = proposerIsMan ? mRole.id : proposer.id;
            couple.status = (sbyte)UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT;
            mStore.couples.Add(couple);
            SendCouple(couple, COUPLE_ENGAGE);
        }
        else if (type == MARRIED_NOTIFY && couple != null)
        {
            couple.status = (sbyte)UEPlayerDef.MARRIAGE_STATE.WUSHUANG;
            SendCouple(couple, COUPLE_MARRY);
            Parade(couple);
        }
        mStore.Save();
    }

    // The engagement is removed or the marriage ended; both are told, the couple is no more.
    // The one who asked is answered, refused when he has no such bond to end.
    private void OnCoupleEnd(int flag, bool divorce)
    {
        GSCouple couple = mStore.CoupleOf(mRole.id);
        bool fits = couple != null && (couple.status == (sbyte)UEPlayerDef.MARRIAGE_STATE.WUSHUANG) == divorce;
        if (fits)
        {
            mStore.couples.Remove(couple);
            couple.status = (sbyte)UEPlayerDef.MARRIAGE_STATE.SINGLE;
            couple.remove_eng_sponsor = divorce ? 0 : mRole.id;
            couple.divorce_sponsor = divorce ? mRole.id : 0;
            SendCouple(couple, divorce ? COUPLE_DIVORCE : COUPLE_REMOVE_ENGAGEMENT);
            mStore.Save();
        }
        if (divorce)
        {
            Divorce_Re re = new Divorce_Re();
            re.retcode = fits ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_NOT_MARRIED;
            re.roleid = mRole.id;
            Send(re);
        }
        else
        {
            RemoveEngagement_Re re = new RemoveEngagement_Re();
            re.retcode = fits ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_NOT_ENGAGED;
            re.roleid = mRole.id;
            Send(re);
        }
    }

    private void SendCouple(GSCouple couple, int handle)
    {
        GSRole husband = mStore.FindRole(couple.husband);
        GSRole wife = mStore.FindRole(couple.wife);
        SyncCoupleInfoToClient sync = new SyncCoupleInfoToClient();
        sync.handle = handle;
        sync.member = new CoupleMember();
        sync.member.marry_id = couple.id;
        sync.member.husband = husband.id;
        sync.member.wife = wife.id;
        sync.member.marry_status = couple.status;
        sync.member.husband_level = (byte)husband.level;
        sync.member.wife_level = (byte)wife.level;
        sync.member.husband_prof = husband.prof;
        sync.member.wife_prof = wife.prof;
        sync.member.husband_name = UEDataUtil.MarshalString(husband.name);
        sync.member.wife_name = UEDataUtil.MarshalString(wife.name);
        sync.member.husband_gender = husband.gender;
        sync.member.wife_gender = wife.gender;
        sync.member.remove_eng_sponser = couple.remove_eng_sponsor;
        sync.member.divorce_sponser = couple.divorce_sponsor;
        foreach (GSLink link in mServer.LinksOf(new long[] { husband.id, wife.id }))
        {
            sync.roleid = link.Role.id;
            link.Send(sync);
        }
    }

    // The league in full, the asking role's own member info first (the client takes it for his).
    private LeagueInfo Info(GSLeague league)
    {
        LeagueInfo info = new LeagueInfo();
        info.league_id = league.id;
        info.league_name = UEDataUtil.MarshalString(league.name);
        info.announce = UEDataUtil.MarshalString(league.announce);
        info.level = (ushort)league.level;
        info.create_time = league.create_time;
        info.chairman_id = league.chairman;
        List<long> members = new List<long>(league.members);
        members.Remove(mRole.id);
        members.Insert(0, mRole.id);
        foreach (GSRole role in mStore.FindRoles(members))
        {
            info.members.Add(MemberInfo(league, role));
        }
        info.full_members_num = (byte)league.members.Count;
        info.rights = Rights(league);
        foreach (KeyValuePair<int, int> items in league.skill_items)
        {
            LeagueCasteSkillItemInfo skill = new LeagueCasteSkillItemInfo();
            skill.caste = (byte)items.Key;
            skill.item_count = (byte)items.Value;
            info.skill_info.Add(skill);
        }
        ManageInfo(info, league);
        return info;
    }

    // A role in no league founds one under a name no league has.
    private void OnCreateLeague(CreateLeague p)
    {
        string name = UEDataUtil.UnmarshalString(p.league_name);
        CreateLeague_Re re = new CreateLeague_Re();
        re.roleid = mRole.id;
        if (string.IsNullOrEmpty(name) || mStore.LeagueOf(mRole.id) != null || mStore.leagues.Exists(l => l.name == name))
        {
            re.retcode = (uint)(mStore.leagues.Exists(l => l.name == name) ? NET_ERROR.ERR_NAME_EXIST : NET_ERROR.ERR_ROLE_FORBID);
            Send(re);
            return;
        }
        GSLeague league = new GSLeague();
        league.id = mStore.next_league_id++;
        league.name = name;
        league.announce = string.Empty;
        league.level = 1;
        league.chairman = mRole.id;
        league.create_time = Now();
        league.members.Add(mRole.id);
        mStore.leagues.Add(league);
        mStore.Save();
        re.retcode = (uint)NET_ERROR.ERR_SUCCESS;
        re.league_info = Info(league);
        Send(re);
    }

    // The role's league; none is league id 0, which the client takes silently.
    private void SendLeague(uint retcode)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueGet_Re re = new LeagueGet_Re();
        re.retcode = retcode;
        re.roleid = mRole.id;
        re.league_info = league == null ? new LeagueInfo() : Info(league);
        Send(re);
    }

    private void OnGetLeagueList(GetLeagueBasicInfoList p)
    {
        GetLeagueBasicInfoList_Re re = new GetLeagueBasicInfoList_Re();
        re.roleid = mRole.id;
        re.page_total = (uint)Math.Max(1, (mStore.leagues.Count + LEAGUE_PAGE_SIZE - 1) / LEAGUE_PAGE_SIZE);
        re.page_num = Math.Min(p.page_num, re.page_total - 1);
        re.leagues = new RpcDataVector<LeagueBasicInfo>();
        for (int i = (int)re.page_num * LEAGUE_PAGE_SIZE; i < mStore.leagues.Count && re.leagues.Count < LEAGUE_PAGE_SIZE; i++)
        {
            GSLeague league = mStore.leagues[i];
            LeagueBasicInfo basic = new LeagueBasicInfo();
            basic.league_id = league.id;
            basic.league_name = UEDataUtil.MarshalString(league.name);
            basic.chairman_name = UEDataUtil.MarshalString(mStore.FindRole(league.chairman).name);
            basic.level = (ushort)league.level;
            basic.member_num = (ushort)league.members.Count;
            re.leagues.Add(basic);
        }
        Send(re);
    }

    // An application waits in the league's apply list until the chairman answers it; the
    // chairman, when in the world, is told of it.
    private void OnApplyJoinLeague(ApplyJoinLeague p)
    {
        GSLeague league = mStore.leagues.Find(l => l.id == p.league_id);
        ApplyJoinLeague_Re re = new ApplyJoinLeague_Re();
        re.roleid = mRole.id;
        re.league_id = p.league_id;
        if (league == null || mStore.LeagueOf(mRole.id) != null)
        {
            re.retcode = (uint)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        if (AutoJoined(league, re))
        {
            return;
        }
        if (!league.applies.Contains(mRole.id))
        {
            league.applies.Add(mRole.id);
        }
        mStore.Save();
        re.retcode = (uint)NET_ERROR.ERR_SUCCESS;
        Send(re);
        NewApplyJoinLeague notify = new NewApplyJoinLeague();
        notify.roleid = league.chairman;
        mServer.SendTo(new List<long> { league.chairman }, notify);
    }

    // The chairman's league's applications, a page of them.
    private void OnGetLeagueApplyList(GetLeagueApplyList p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        GetLeagueApplyList_Re re = new GetLeagueApplyList_Re();
        re.roleid = mRole.id;
        re.applyinfos = new RpcDataVector<LeagueApplyInfo>();
        if (league == null || league.chairman != mRole.id)
        {
            re.retcode = (uint)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        re.page_total = (uint)Math.Max(1, (league.applies.Count + LEAGUE_PAGE_SIZE - 1) / LEAGUE_PAGE_SIZE);
        re.page_num = Math.Min(p.page_num, re.page_total - 1);
        List<long> page = league.applies.GetRange((int)re.page_num * LEAGUE_PAGE_SIZE, Math.Min(LEAGUE_PAGE_SIZE, league.applies.Count - (int)re.page_num * LEAGUE_PAGE_SIZE));
        foreach (GSRole role in mStore.FindRoles(page))
        {
            LeagueApplyInfo apply = new LeagueApplyInfo();
            apply.roleid = role.id;
            apply.name = UEDataUtil.MarshalString(role.name);
            apply.level = (ushort)role.level;
            apply.prof = role.prof;
            apply.gender = role.gender;
            re.applyinfos.Add(apply);
        }
        Send(re);
    }

    // The chairman lets an applicant in or refuses him; the applicant, when in the world, is told,
    // and one let in gets his league.
    private void OnLeagueAuditApply(LeagueAuditApply p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueAuditApply_Re re = new LeagueAuditApply_Re();
        re.roleid = mRole.id;
        re.apply_player_id = p.apply_player_id;
        re.bAgree = p.bAgree;
        if (league == null || league.chairman != mRole.id || !league.applies.Remove(p.apply_player_id))
        {
            re.retcode = (uint)(league == null || league.chairman != mRole.id ? NET_ERROR.ERR_ROLE_FORBID : NET_ERROR.ERR_LEAGUE_ROLE_NOT_IN_APPLICANTS);
            Send(re);
            return;
        }
        bool join = p.bAgree == 1 && mStore.LeagueOf(p.apply_player_id) == null;
        if (join)
        {
            league.members.Add(p.apply_player_id);
        }
        mStore.Save();
        re.retcode = (uint)NET_ERROR.ERR_SUCCESS;
        Send(re);
        GSLink link = mServer.FindLink(p.apply_player_id);
        if (link != null)
        {
            link.ApplyAnswered(league, join);
        }
    }

    // The chairman opens a league activity on a line and map.
    private void OnSetLeagueActivity(SetLeagueActivity p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        SetLeagueActivity_Re re = new SetLeagueActivity_Re();
        re.roleid = mRole.id;
        re.activity_type = p.activity_type;
        if (league == null || league.chairman != mRole.id)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        league.activities[p.activity_type] = p.line_id + "," + p.map_id;
        mStore.Save();
        Send(re);
        foreach (GSLink link in mServer.LinksOf(league.members))
        {
            link.TellActivity(p.activity_type);
        }
        if (p.activity_type == (byte)UELeagueActivityMan.LeagueActivityType.Boss)
        {
            BossStart(league, (int)p.map_id);
        }
    }

    // The league hears that its chairman called its boss, at his place on the map (UEPrtclChat's
    // MSG_LEAGUE_BOSS_ACTIVITY_START).
    private void BossStart(GSLeague league, int map)
    {
        OctetsStreamLE data = new OctetsStreamLE();
        data.marshal(UEDataUtil.MarshalString(mRole.name));
        data.marshal(UEDataUtil.MarshalString(league.name));
        data.marshal((byte)LEAGUE_CASTES.CASTE_CHAIRMAN);
        data.marshal(map);
        data.marshal((uint)map);
        data.marshal(mRole.x);
        data.marshal(mRole.y);
        data.marshal(mRole.z);
        data.marshal(LEAGUE_BOSS_TID);
        WorldChat chat = new WorldChat();
        chat.channel = (byte)UENetDef.ChatChannel.WORLD;
        chat.roleid = (long)CHAT_SRC_TYPE.MSG_LEAGUE_BOSS_ACTIVITY_START;
        chat.data = data;
        mServer.SendTo(league.members, chat);
    }

    // Whether the role's league has the activity open, and where.
    private void OnGetLeagueActivity(byte type)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        string where = null;
        GetLeagueActivity_Re re = new GetLeagueActivity_Re();
        re.roleid = mRole.id;
        re.activity_type = type;
        if (league != null && league.activities.TryGetValue(type, out where))
        {
            string[] parts = where.Split(',');
            re.open_state = 1;
            re.line_id = uint.Parse(parts[0]);
            re.map_id = uint.Parse(parts[1]);
        }
        Send(re);
    }

    // An activity's config: the stand-in keeps no schedule, so no time is left to it.
    private void OnGetLeagueActivityCfg(uint type)
    {
        GetLeagueActivityCfg_Re re = new GetLeagueActivityCfg_Re();
        re.roleid = mRole.id;
        re.act_type = type;
        Send(re);
    }

    // The newly wed ride through the world: everyone in it sees the parade start and, later, end.
    private void Parade(GSCouple couple)
    {
        UEGSS2CPlayerCruiseStart start = GSWorld.Make<UEGSS2CPlayerCruiseStart>();
        start.BrideId = couple.wife;
        start.GroomId = couple.husband;
        start.StartTime = Now();
        mServer.Broadcast(Line(start));
        GSServer server = mServer;
        System.Threading.Tasks.Task.Delay(PARADE_SECONDS * 1000).ContinueWith(t => server.Broadcast(Line(GSWorld.Make<UEGSS2CPlayerCruiseEnd>())));
    }
}
