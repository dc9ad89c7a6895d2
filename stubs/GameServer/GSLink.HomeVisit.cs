// Stands in for the game server's link: visiting homes (the others' houses, who may visit), a
// home's announcement, and the messages its visitors leave on its board.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    private const int ACCESS_COUPLE = 0;
    private const int ACCESS_FRIEND = 1;
    private const int ACCESS_LEAGUE = 2;
    private const int ACCESS_TEAM = 3;
    private const int ACCESS_STRANGER = 4;

    // Whether the owner's access lets this role in: by each tie the two have, or as a stranger
    // when they have none.
    public bool MayVisit(GSRole owner)
    {
        if (owner.id == mRole.id)
        {
            return true;
        }
        GSCouple couple = mStore.CoupleOf(owner.id);
        GSLeague league = mStore.LeagueOf(owner.id);
        GSTeam team = mStore.TeamOf(owner.id);
        List<int> ties = new List<int>();
        if (couple != null && (couple.husband == mRole.id || couple.wife == mRole.id))
        {
            ties.Add(ACCESS_COUPLE);
        }
        if (owner.friends.Contains(mRole.id))
        {
            ties.Add(ACCESS_FRIEND);
        }
        if (league != null && league.members.Contains(mRole.id))
        {
            ties.Add(ACCESS_LEAGUE);
        }
        if (team != null && team.members.Contains(mRole.id))
        {
            ties.Add(ACCESS_TEAM);
        }
        if (ties.Count == 0)
        {
            ties.Add(ACCESS_STRANGER);
        }
        return ties.Exists(t => owner.home_access[t] != 0);
    }

    // The houses of the other roles that own one, with the ties the asker has to each owner.
    private void OnNormalHouseListGet(NormalHouseListGet p)
    {
        NormalHouseListGet_Re re = new NormalHouseListGet_Re();
        re.world_id = p.world_id;
        GSLeague league = mStore.LeagueOf(mRole.id);
        foreach (GSRole owner in mStore.Roles().FindAll(r => r.house_tid != 0 && r.id != mRole.id))
        {
            HouseItem house = new HouseItem();
            house.house_id = (ushort)(re.house_item_vector.Count + 1);
            house.roleid = owner.id;
            house.role_name = UEDataUtil.MarshalString(owner.name);
            house.prof = owner.prof;
            house.gender = owner.gender;
            house.indoor_tid = owner.house_tid;
            house.is_friend = (sbyte)(mRole.friends.Contains(owner.id) ? 1 : 0);
            house.is_leaguemate = (sbyte)(league != null && league.members.Contains(owner.id) ? 1 : 0);
            house.is_have_gift = 0;
            re.house_item_vector.Add(house);
        }
        Send(re);
    }

    private void OnHomeAnnouncementUpdate(HomeAnnouncementUpdate p)
    {
        mRole.home_board = UEDataUtil.UnmarshalString(p.data);
        Send(new HomeAnnouncementUpdate_Re());
    }

    // The announcement of the home asked for, with its owner.
    private void OnHomeAnnouncementQuery(HomeAnnouncementQuery p)
    {
        HomeAnnouncementQuery_Re re = new HomeAnnouncementQuery_Re();
        GSRole owner = mStore.FindRole(p.roleid_Raise);
        if (owner == null)
        {
            re.retcode = (sbyte)NET_ERROR.ERR_ROLE_NOT_EXIST;
            Send(re);
            return;
        }
        re.roleid = owner.id;
        re.data = UEDataUtil.MarshalString(owner.home_board);
        GSLeague league = mStore.LeagueOf(owner.id);
        re.league_name = UEDataUtil.MarshalString(league == null ? "" : league.name);
        re.prof = owner.prof;
        re.gender = owner.gender;
        Send(re);
    }

    // Who may visit the role's home; an update sets it (the couple always may), and either is
    // answered with what it is now.
    private void OnHomeAccess(HomeAccessUpdate update)
    {
        if (update != null)
        {
            mRole.home_access = new sbyte[] { 1, update.is_friend, update.is_league, update.is_team, update.is_strange };
        }
        HomeAccessUpdate_Re re = new HomeAccessUpdate_Re();
        re.is_couple = mRole.home_access[ACCESS_COUPLE];
        re.is_friend = mRole.home_access[ACCESS_FRIEND];
        re.is_league = mRole.home_access[ACCESS_LEAGUE];
        re.is_team = mRole.home_access[ACCESS_TEAM];
        re.is_strange = mRole.home_access[ACCESS_STRANGER];
        Send(re);
    }

    // What the visitors left on the owner's board, the latest first.
    private void OnHomeGetVisitorMessage(HomeGetVisitorMessage p)
    {
        HomeGetVisitorMessage_Re re = new HomeGetVisitorMessage_Re();
        GSRole owner = mStore.FindRole(p.owner_id);
        if (owner != null)
        {
            for (int i = owner.home_messages.Count - 1; i >= 0; i--)
            {
                GSHomeMessage message = owner.home_messages[i];
                VisitorMessage line = new VisitorMessage();
                line.roleid = message.visitor;
                line.name = UEDataUtil.MarshalString(message.visitor_name);
                line.prof = message.prof;
                line.gender = message.gender;
                line.content = UEDataUtil.MarshalString(message.content);
                line.time = message.time;
                re.message_vector.Add(line);
            }
        }
        Send(re);
    }

    // A message is left on the board of a home the role may visit.
    private void OnHomeSetVisitorMessage(HomeSetVisitorMessage p)
    {
        GSRole owner = mStore.FindRole(p.owner_id);
        if (owner == null || owner.house_tid == 0 || !MayVisit(owner))
        {
            return;
        }
        GSHomeMessage message = new GSHomeMessage();
        message.visitor = mRole.id;
        message.visitor_name = mRole.name;
        message.prof = mRole.prof;
        message.gender = mRole.gender;
        message.content = UEDataUtil.UnmarshalString(p.content);
        message.time = Now();
        owner.home_messages.Add(message);
    }
}
