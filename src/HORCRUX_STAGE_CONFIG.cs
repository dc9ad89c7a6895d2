/// <summary>
/// Horcrux stage config: attribute items, each with a type, a base, a max and an upper limit, plus
/// a fight power base and a per-step power gain.
/// </summary>
public class HORCRUX_STAGE_CONFIG : DATA_BASE
{
    public HORCRUX_ATTR_ITEM[] attr_items;

    public class HORCRUX_ATTR_ITEM
    {
        public int attrType;
        public int attr_base;
        public int attr_max;
        public int upper_limit;
        public int fight_power_base;
        public int power_each_up;
    }
}
