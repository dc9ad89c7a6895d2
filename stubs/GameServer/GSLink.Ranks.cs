// Stands in for the game server's link: the rankings' values, each from the state kept for a role or
// a league.
using System.Collections.Generic;
using System.Linq;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The roles by the ranking's value; the profession's ranking holds the role's profession only.
    private List<TopItem> RoleItems(int tid)
    {
        List<GSRole> roles = AllRoles().FindAll(r => tid != DlgRankOccupationLevel.RANK_ID || r.prof == mRole.prof);
        return roles.OrderByDescending(r => RankValue(tid, r)).ThenByDescending(r => r.level).ThenByDescending(r => r.exp)
            .Select(r => TopOf(r.id, r.name, r.prof, r.gender, RankValue(tid, r), r.exp)).ToList();
    }

    // The leagues by their level, or by their members' camp points.
    private List<TopItem> LeagueItems(int tid)
    {
        return mStore.leagues.OrderByDescending(l => LeagueValue(tid, l)).ThenByDescending(l => l.level)
            .Select(l => TopOf(l.id, l.name, 0, 0, LeagueValue(tid, l), l.members.Count)).ToList();
    }

    private long LeagueValue(int tid, GSLeague league)
    {
        return tid == DlgRankLeague.RANK_ID ? league.level
            : AllRoles().FindAll(r => league.members.Contains(r.id)).Sum(r => Kept(r, CAMP_POINTS));
    }

    private const string FLOWERS = "flowers";
    private const string ACHIEVEMENT = "achievement";
    private const string PRESTIGE = "prestige";
    private const string TOWER = "tower";
    private const string CAMP_POINTS = "camp_points";

    private long RankValue(int tid, GSRole role)
    {
        switch (tid)
        {
            case DlgRankPlayerArena.RANK_ID:
            case DlgRank3V3.RANK_ID:
                return role.arena_win;
            case DlgRankPlayerFightPoint.RANK_ID:
                return Templates.Power(role);
            case DlgRankMountFightPoint.RANK_ID:
                return Templates.MountPower(role);
            case DlgRankHorcruxFightPoint.RANK_ID:
                return Templates.HorcruxPower(role);
            case DlgRankBadmen.RANK_ID:
                return AllRoles().Count(r => r.foes.Contains(role.id));
            case DlgRankFlower.RANK_ID:
                return Kept(role, FLOWERS);
            case DlgRankAchievement.RANK_ID:
                return Kept(role, ACHIEVEMENT);
            case DlgRankPretige.RANK_ID:
                return Kept(role, PRESTIGE);
            case DlgRankHundredTower.RANK_ID:
                return Kept(role, TOWER);
            case DlgRankCampPersonal.RANK_ID:
                return Kept(role, CAMP_POINTS);
            case DlgRankHomePoint.RANK_ID:
                return role.furniture.Count;
            case DlgRankPlayerlevel.RANK_ID:
            case DlgRankOccupationLevel.RANK_ID:
                return role.level;
        }
        // The wings', servants' and military titles' fight power: none of their templates gives any.
        return 0;
    }

    private static int Kept(GSRole role, string name)
    {
        int v;
        role.vars.TryGetValue(name, out v);
        return v;
    }

    private static TopItem TopOf(long id, string name, byte prof, byte gender, long value, long value2)
    {
        TopItem item = new TopItem();
        item.roleid = id;
        item.name = UEDataUtil.MarshalString(name);
        item.prof = prof;
        item.gender = gender;
        item.value = value;
        item.value2 = value2;
        return item;
    }
}
