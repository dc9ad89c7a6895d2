/// <summary>
/// Base for essence templates, adding an item_prop field to id and name.
/// </summary>
public class DATA_ESSENCE : DATA_BASE
{
    public ITEM_PROP item_prop;
}
