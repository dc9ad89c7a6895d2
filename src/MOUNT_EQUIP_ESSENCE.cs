/// <summary>
/// Template of a mount equipment item: addon, affix, piece flag, level limit and slot quality
/// limit.
/// </summary>
public class MOUNT_EQUIP_ESSENCE : DATA_ESSENCE
{
    public int add_on_id;
    public int affix;
    public int is_piece;
    public int limit_level;
    public int slot_max_quality;
}
