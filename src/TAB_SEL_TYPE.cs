/// <summary>
/// Which objects the tab key picks as the next target, and in which order.
/// </summary>
public enum TAB_SEL_TYPE
{
    TAB_SEL_NPC_FIRST,
    TAB_SEL_PLAYER_FIRST,
    TAB_SEL_NPC_ONLY,
    TAB_SEL_PLAYER_ONLY,
    TAB_SEL_LEAGUE_WAR_PLAYER_ONLY,
}
