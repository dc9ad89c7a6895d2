/// <summary>
/// Essence data with a star count, addon and base id lists, an icon string and a suit id.
/// </summary>
public class EQUIPSOUL_ESSENCE : DATA_ESSENCE
{
    public int star;
    public uint base_addon;
    public string part_icon;
    public uint[] addon_list;
    public uint[] base_list;
    public uint id_suit;
}
