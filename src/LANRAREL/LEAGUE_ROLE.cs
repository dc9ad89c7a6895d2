namespace LANRAREL
{
	/// <summary>
	/// League activity types as the league activity config request names them; the values are
	/// UELeagueActivityMan.LeagueActivityType's, by which the reply is routed.
	/// </summary>
	public enum LEAGUE_ROLE
	{
		CHASE_CAMP_BATTLE = 4,
	}
}
