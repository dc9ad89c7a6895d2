/// <summary>
/// What the host knows of a player out of sight: its name, looks, level and league.
/// </summary>
public class UEPlayerInfo
{
    public long roleid;
    public string name;
    public byte gender;
    public byte prof;
    public byte branch;
    public int level;
    public long leagueID;

    public static UEPlayerInfo FromBrief(LANRAREL.Rpcdata.PlayerBriefInfo brief)
    {
        UEPlayerInfo info = new UEPlayerInfo();
        info.roleid = brief.roleid;
        info.name = brief.name == null ? null : brief.name.getString("UNICODE");
        info.gender = brief.gender;
        info.prof = brief.prof;
        info.branch = brief.branch;
        info.level = brief.level;
        return info;
    }
}
