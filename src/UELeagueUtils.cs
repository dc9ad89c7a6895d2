/// <summary>
/// League helpers: a caste's name, a player leaving its league, and a broadcast's chat line.
/// </summary>
public static class UELeagueUtils
{
    public static string GetCasteName(int caste)
    {
        return UEGlobal.GetString("LEAGUE_CASTE_" + caste);
    }

    /// <summary>
    /// The player is in no league any more.
    /// </summary>
    public static void ClearPlayerLeague(UEPlayer player)
    {
        if (player == null)
            return;
        player.SetLeague(null);
        player.LeagueCaste = LEAGUE_CASTES.CASTE_NONE;
    }

    /// <summary>
    /// The chat line of a broadcast: its category's text with the role and the one it affects.
    /// </summary>
    public static string FormatLeagueMessage(LANRAREL.Rpcdata.LeagueMessageInfo info)
    {
        if (info == null)
            return string.Empty;
        string fmt = UEGlobal.GetString(((LEAGUE_MESSAGE_CATEGORY)info.category).ToString());
        if (string.IsNullOrEmpty(fmt))
            return string.Empty;
        string role = info.role_name == null ? string.Empty : info.role_name.getString("UNICODE");
        string affect = info.affect_name == null ? string.Empty : info.affect_name.getString("UNICODE");
        return string.Format(fmt, role, affect);
    }
}
