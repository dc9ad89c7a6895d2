/// <summary>
/// A DATA_BASE record of DATA_CONF rows, each holding an item id, an item count, money and a float
/// ratio.
/// </summary>
public class ENHANCE_RATIO_CONFIG : DATA_BASE
{
    public DATA_CONF[] data_conf;

    public class DATA_CONF
    {
        public uint enhance_item_id1;
        public uint enhance_item_num;
        public uint enhance_item_money;
        public float enhance_ratio_by_level;
    }
}
