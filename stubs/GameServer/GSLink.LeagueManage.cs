// Stands in for the game server's leagues as they are managed: the chairman's dismissal and its
// undo, the level, the announcement, the auto-join level and the applications refused at once; a
// member's impeachment of an absent chairman; what an applicant hears, and one let in learns on
// joining and of the league's open activities; and a league's brief info and war maps for whoever
// asks.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The members hear what changed: the one it is of (roleid), the one it affects, and the data after
    // the leading int.
    private void TellLeague(GSLeague league, LEAGUE_MESSAGE_CATEGORY category, long roleid, long affect, OctetsStream data)
    {
        GSRole affected = mStore.FindRole(affect);
        LeagueBroadcast broadcast = new LeagueBroadcast();
        broadcast.msginfo.roleid = roleid;
        broadcast.msginfo.role_name = UEDataUtil.MarshalString(mStore.FindRole(roleid).name);
        broadcast.msginfo.affect_id = affect;
        broadcast.msginfo.affect_name = UEDataUtil.MarshalString(affected == null ? string.Empty : affected.name);
        broadcast.msginfo.category = (byte)category;
        broadcast.msginfo.data = data;
        mServer.SendTo(league.members, broadcast);
    }

    // A broadcast's data: the leading int that no category reads.
    private static OctetsStream LeagueData()
    {
        OctetsStream data = new OctetsStream();
        data.marshal(0);
        return data;
    }

    // Why the role may not do what is the chairman's alone: no league, or not its chairman.
    private NET_ERROR ChairmanRefusal(GSLeague league)
    {
        return RightRefusal(league, 0);
    }

    // What the league's info tells of its management: the dismissal under way, the auto-join level
    // and the impeachment.
    private static void ManageInfo(LeagueInfo info, GSLeague league)
    {
        info.status = league.dismiss_time != 0 ? (uint)LEAGUE_ATTRIBUTE.LATTR_DISMISSING : 0;
        info.dismiss_time = league.dismiss_time;
        info.auto_join_switch = league.auto_join_switch;
        info.auto_join_level_min = league.auto_join_level_min;
        info.impeach_start_time = league.impeach_time;
        if (league.impeacher != 0)
        {
            LeagueImpeachInfo impeach = new LeagueImpeachInfo();
            impeach.roleid = league.impeacher;
            info.impeach_infos.Add(impeach);
        }
    }

    // The chairman begins to dismiss the league; it stays until he takes it back.
    private void OnDismissLeague()
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        DismissLeague_Re re = new DismissLeague_Re();
        re.roleid = mRole.id;
        NET_ERROR refusal = ChairmanRefusal(league);
        if (refusal == NET_ERROR.ERR_SUCCESS && league.dismiss_time != 0)
        {
            refusal = NET_ERROR.ERR_LEAGUE_DISMISSING;
        }
        re.retcode = (uint)refusal;
        if (refusal == NET_ERROR.ERR_SUCCESS)
        {
            league.dismiss_time = mServer.Now();
            mStore.Save();
        }
        Send(re);
        if (refusal == NET_ERROR.ERR_SUCCESS)
        {
            TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISS_START, mRole.id, 0, LeagueData());
        }
    }

    private void OnUndoDismissLeague()
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        UndoDismissLeague_Re re = new UndoDismissLeague_Re();
        re.roleid = mRole.id;
        NET_ERROR refusal = ChairmanRefusal(league);
        if (refusal == NET_ERROR.ERR_SUCCESS && league.dismiss_time == 0)
        {
            refusal = NET_ERROR.ERR_LEAGUE_NOT_DISMISSING;
        }
        re.retcode = (uint)refusal;
        if (refusal == NET_ERROR.ERR_SUCCESS)
        {
            league.dismiss_time = 0;
            mStore.Save();
        }
        Send(re);
        if (refusal == NET_ERROR.ERR_SUCCESS)
        {
            TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECOVERED, mRole.id, 0, LeagueData());
        }
    }

    // The chairman raises the league a level; every member takes it: level, exploit, shop level.
    private void OnLeagueUpgrade()
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueUpgrade_Re re = new LeagueUpgrade_Re();
        re.roleid = mRole.id;
        re.retcode = (uint)ChairmanRefusal(league);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.level++;
        mStore.Save();
        Send(re);
        OctetsStream data = LeagueData();
        data.marshal((ushort)league.level);
        data.marshal(0);
        data.marshal(0);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_LEVELUP, mRole.id, 0, data);
    }

    // The chairman's new announcement; every member takes it.
    private void OnModifyLeagueAnnounce(ModifyLeagueAnnounce p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        ModifyLeagueAnnounce_Re re = new ModifyLeagueAnnounce_Re();
        re.roleid = mRole.id;
        re.retcode = (uint)ChairmanRefusal(league);
        if (re.retcode != (uint)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        league.announce = UEDataUtil.UnmarshalString(p.league_announce);
        mStore.Save();
        Send(re);
        OctetsStream data = LeagueData();
        data.marshal(UEDataUtil.MarshalString(league.announce));
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ANNOUNCEMENT, mRole.id, 0, data);
    }

    // The chairman sets who joins at once on applying: with the switch on, one of the level or higher.
    private void OnSetAutoJoinLeagueCfg(SetAutoJoinLeagueCfg p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        SetAutoJoinLeagueCfg_Re re = new SetAutoJoinLeagueCfg_Re();
        re.roleid = mRole.id;
        re.retcode = (int)ChairmanRefusal(league);
        if (re.retcode == (int)NET_ERROR.ERR_SUCCESS)
        {
            league.auto_join_switch = p.auto_join_switch;
            league.auto_join_level_min = p.level_min;
            mStore.Save();
            re.auto_join_switch = p.auto_join_switch;
            re.level_min = p.level_min;
        }
        Send(re);
    }

    // An applicant whom the league's auto-join takes is in at once, told so, and the members hear it.
    private bool AutoJoined(GSLeague league, ApplyJoinLeague_Re re)
    {
        if (league.auto_join_switch == 0 || mRole.level < league.auto_join_level_min)
        {
            return false;
        }
        league.applies.Remove(mRole.id);
        league.members.Add(mRole.id);
        mStore.Save();
        re.retcode = (uint)NET_ERROR.ERR_SUCCESS;
        Send(re);
        ApplyAnswered(league, true);
        TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_AUTO_JOIN, mRole.id, 0, LeagueData());
        return true;
    }

    // The chairman refuses every application; each applicant in the world is told.
    private void OnLeagueRefuseAllApply()
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        LeagueRefuseAllApply_Re re = new LeagueRefuseAllApply_Re();
        re.roleid = mRole.id;
        re.retcode = (int)ChairmanRefusal(league);
        if (re.retcode != (int)NET_ERROR.ERR_SUCCESS)
        {
            Send(re);
            return;
        }
        List<long> refused = new List<long>(league.applies);
        league.applies.Clear();
        mStore.Save();
        Send(re);
        foreach (GSLink link in mServer.LinksOf(refused))
        {
            link.ApplyAnswered(league, false);
        }
    }

    // Whether the role may impeach his league's chairman: a member other than him, while he is away
    // and no impeachment is under way.
    private NET_ERROR ImpeachRefusal(GSLeague league)
    {
        if (league == null)
        {
            return NET_ERROR.ERR_LEAGUE_NOT_MEMBER;
        }
        if (league.chairman == mRole.id)
        {
            return NET_ERROR.ERR_LEAGUE_NO_RIGHT;
        }
        if (league.impeacher != 0)
        {
            return NET_ERROR.ERR_LEAGUE_IMPEACHING;
        }
        return mServer.FindLink(league.chairman) != null ? NET_ERROR.ERR_LEAGUE_CHAIRMAN_PRESENT : NET_ERROR.ERR_SUCCESS;
    }

    // Option 0 asks whether the chairman may be impeached and whether he is; option 1 impeaches him,
    // and the members hear it.
    private void OnLeagueImpeachApply(LeagueImpeachApply p)
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        NET_ERROR refusal = ImpeachRefusal(league);
        LeagueImpeachApply_Re re = new LeagueImpeachApply_Re();
        re.roleid = mRole.id;
        if (p.option == 1 && refusal != NET_ERROR.ERR_SUCCESS)
        {
            re.retcode = (uint)refusal;
            Send(re);
            return;
        }
        if (p.option == 1)
        {
            league.impeacher = mRole.id;
            league.impeach_time = mServer.Now();
            mStore.Save();
            refusal = NET_ERROR.ERR_LEAGUE_IMPEACHING;
        }
        re.can_impeach = refusal == NET_ERROR.ERR_SUCCESS ? 1 : 0;
        re.impeached = league != null && league.impeacher != 0 ? 1 : 0;
        re.start_time = league != null ? league.impeach_time : 0;
        Send(re);
        if (p.option == 1)
        {
            TellLeague(league, LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_START, mRole.id, league.chairman, LeagueData());
        }
    }

    // The applicant hears whether he is let in; one let in has joined.
    private void ApplyAnswered(GSLeague league, bool join)
    {
        JoinLeagueResult result = new JoinLeagueResult();
        result.roleid = mRole.id;
        result.bAgree = (byte)(join ? 1 : 0);
        Send(result);
        if (join)
        {
            Joined(league);
        }
    }

    // One let into the league gets it, its open activities (the boss's among them) and his award.
    private void Joined(GSLeague league)
    {
        SendLeague(0);
        TellActivities(league);
        mWorld.SendLeagueAward();
    }

    // The league's open activities, told to this member.
    private void TellActivities(GSLeague league)
    {
        foreach (int type in league.activities.Keys)
        {
            TellActivity((byte)type);
        }
    }

    // An open activity as this member learns it: the dinner and the war as the game server tells
    // them, the others as the answer to his ask.
    private void TellActivity(byte type)
    {
        if (type == (byte)UELeagueActivityMan.LeagueActivityType.Dinner)
        {
            SendCmd(UEGSCmd.CreateS2CCmd((ushort)PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_DINNER_INFO));
        }
        else if (type == (byte)UELeagueActivityMan.LeagueActivityType.War)
        {
            SendCmd(UEGSCmd.CreateS2CCmd((ushort)PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_ACTIVITY_INVITE));
        }
        else
        {
            OnGetLeagueActivity(type);
        }
    }

    // A league by id, brief: its name, level and status; an unknown id's has no name.
    private void OnGetLeagueBriefInfo(GetLeagueBriefInfo p)
    {
        GSLeague league = mStore.leagues.Find(l => l.id == p.league_id);
        GetLeagueBriefInfo_Re re = new GetLeagueBriefInfo_Re();
        re.roleid = mRole.id;
        re.league_info.league_id = p.league_id;
        if (league != null)
        {
            re.league_info.league_name = UEDataUtil.MarshalString(league.name);
            re.league_info.level = (ushort)league.level;
            re.league_info.status = league.dismiss_time != 0 ? (uint)LEAGUE_ATTRIBUTE.LATTR_DISMISSING : 0;
        }
        Send(re);
    }

    // The maps of the role's league's war while it is open.
    private void OnGetLeagueWarMapList()
    {
        GSLeague league = mStore.LeagueOf(mRole.id);
        string where = null;
        GetLeagueWarMapList_Re re = new GetLeagueWarMapList_Re();
        re.roleid = mRole.id;
        if (league != null && league.activities.TryGetValue((int)UELeagueActivityMan.LeagueActivityType.War, out where))
        {
            re.maps_tid.Add(int.Parse(where.Split(',')[1]));
        }
        Send(re);
    }
}
