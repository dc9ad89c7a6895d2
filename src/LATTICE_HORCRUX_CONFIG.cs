/// <summary>
/// Config record holding attribute entries with their unlock requirements, item ids and counts for
/// locking and washing edges, and arrays of levels, items, counts and success rates for two skills.
/// </summary>
public class LATTICE_HORCRUX_CONFIG : DATA_BASE
{
    public ATTR[] attrs;
    public int lock_edge_item_id;
    public int lock_one_edge_cost_num;
    public int lock_two_edge_cost_num;
    public int wash_edge_item_id;
    public int wash_edge_cost_num;
    public int max_same_color_link_skill_id;
    public int[] max_same_color_link_level;
    public int power_up_skill_id;
    public int[] power_up_level;
    public int[] power_up_item_id;
    public int[] power_up_item_num;
    public float[] power_up_success_rate;

    public class ATTR
    {
        public int attr_id;
        public int unlock_horcrux_id;
        public int unlock_horcrux_level;
        public bool attr_isOpen;
        public int unlock_item_id;
        public int unlock_item_num;
    }
}
