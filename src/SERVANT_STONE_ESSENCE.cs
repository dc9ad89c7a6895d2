/// <summary>
/// Template of a servant stone item, holding the icon for its level.
/// </summary>
public class SERVANT_STONE_ESSENCE : DATA_ESSENCE
{
    public uint level_icon;
}
