/// <summary>
/// Wing upgrade configuration: the item and money needed to activate, for each attribute an open
/// flag, its increase per upgrade and its cap, and the items an upgrade requires.
/// </summary>
public class WING_UPGRADE_CONFIG : DATA_BASE
{
    public uint active_need_item_id;
    public int active_need_item_num;
    public long active_need_money;
    public ATTR_ITEM[] attr_item;
    public UP_REQ_ITEM[] up_req_item;

    public class ATTR_ITEM
    {
        public int is_open_attr;
        public int incr_attr_each_up;
        public int attr_max_num;
    }

    public class UP_REQ_ITEM
    {
        public int up_req_item_tid;
        public uint up_req_item_num;
    }
}
