/// <summary>
/// Cultivate stage template: a required item id and count, plus a money cost.
/// </summary>
public class COMMON_CULTIVATE_STAGE_CONFIG : DATA_BASE
{
    public uint need_item_id;
    public int need_item_num;
    public long cultivate_need_money;
}
