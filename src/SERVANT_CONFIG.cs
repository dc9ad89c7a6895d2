/// <summary>
/// Config data for a servant: its shape template id and the item id that activates it.
/// </summary>
public class SERVANT_CONFIG : DATA_BASE
{
    public uint shape_id;
    public uint active_item_id;
}
