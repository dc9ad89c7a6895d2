// Stands in for the game server's world: a league member's daily award, the league skill items
// his caste holds.
using LANRAREL;

public partial class GSWorld
{
    // The time of the role's last award is kept in his vars.
    private const string LEAGUE_AWARD = "league.award.last";

    // Whether an award waits: none for a role in no league, none once today's is taken.
    private GS_ERROR LeagueAwardError(GSLeague league)
    {
        if (league == null)
        {
            return GS_ERROR.ERR_NOT_IN_LEAGUE;
        }
        return Today(LEAGUE_AWARD) ? GS_ERROR.ERR_LEAGUE_AWARD_TAKEN : GS_ERROR.ERR_SUCCESS;
    }

    // The award's state: success while today's waits, with the caste it is for and the league.
    public void SendLeagueAward()
    {
        GSLeague league = mLink.Store.LeagueOf(mRole.id);
        UEGSS2CGetLeagueSkillItemInfoRe re = Make<UEGSS2CGetLeagueSkillItemInfoRe>();
        re.res = (int)LeagueAwardError(league);
        if (league != null)
        {
            re.caste = (int)league.CasteOf(mRole.id);
            re.caste_cur_day = re.caste;
            re.league_cur_day = league.id;
        }
        Send(re);
    }

    // Today's award gives the league skill items (the data's item) that the role's caste holds.
    private void GainLeagueAward()
    {
        GSLeague league = mLink.Store.LeagueOf(mRole.id);
        UEGSS2CGainLeagueSkillItemRe re = Make<UEGSS2CGainLeagueSkillItemRe>();
        re.res = (int)LeagueAwardError(league);
        if (re.res == (int)GS_ERROR.ERR_SUCCESS)
        {
            int count;
            mRole.vars[LEAGUE_AWARD] = UETimeUtil.GetTime();
            if (league.skill_items.TryGetValue((int)league.CasteOf(mRole.id), out count) && count > 0)
            {
                GiveItem(mLink.Templates.Special("league_skill_item_id"), count);
            }
            mLink.Store.Save();
        }
        Send(re);
        SendLeagueAward();
    }
}
