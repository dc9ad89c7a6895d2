/// <summary>
/// A DATA_BASE record with one uint field, is_show_master_name.
/// </summary>
public class SUMMON_MONSTER_NPC_PACK_CONFIG : DATA_BASE
{
    public uint is_show_master_name;
}
