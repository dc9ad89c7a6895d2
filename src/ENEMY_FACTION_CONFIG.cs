/// <summary>
/// A DATA_BASE record holding one array of faction ids, enemy_factions.
/// </summary>
public class ENEMY_FACTION_CONFIG : DATA_BASE
{
    public uint[] enemy_factions;
}
