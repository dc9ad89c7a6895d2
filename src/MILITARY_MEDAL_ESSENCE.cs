/// <summary>
/// Template of a military medal item: its props, level cap, and the upgrade and decompose config
/// ids it points to.
/// </summary>
public class MILITARY_MEDAL_ESSENCE : DATA_ESSENCE
{
    public int item_type;
    public bool is_experience;
    public uint base_prop_id;
    public int prop_num;
    public int[] prop_config_id;
    public uint upgrade_config_id;
    public uint decompose_config_id;
    public int max_level;
}
