/// <summary>
/// What a caste may do in its league: the bits of LeagueRightsInfo.rights. The chairman may do all.
/// </summary>
public enum LEAGUE_RIGHTS
{
    RIGHT_INVITE = 1,
    RIGHT_COMMISSION = 2,
    RIGHT_EXPEL = 4,
}
