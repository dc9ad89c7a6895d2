/// <summary>
/// Gem essence data: type, level, inlay position mask, equip level range, inlay limit and addon
/// package id.
/// </summary>
public class GEM_ESSENCE : DATA_ESSENCE
{
    public int gem_type;
    public int gem_level;
    public int inlay_pos_mask;
    public int equip_level_min;
    public int equip_level_max;
    public int inlay_level_limit;
    public uint addon_package;
}
