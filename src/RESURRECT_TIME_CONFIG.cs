/// <summary>
/// Config data for resurrection: the hp recovery of the free option, and a list of options each
/// with an item, a cash price and an hp recovery.
/// </summary>
public class RESURRECT_TIME_CONFIG : DATA_BASE
{
    public float resurrect_free_hp_recover;
    public RESURRECT[] ResurrectList;

    public class RESURRECT
    {
        public uint resurrect_item_tid;
        public int resurrect_item_num;
        public int resurrect_cash_price;
        public float resurrect_hp_recover;
    }
}
