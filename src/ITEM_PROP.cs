/// <summary>
/// Common item props: quality, proc type, drop model and icon ids, sell price, pile and hold
/// maxima, and three auction types.
/// </summary>
public class ITEM_PROP
{
    public int item_quality;
    public uint proc_type;
    public uint drop_model;
    public uint icon_path;
    public int sell_price;
    public int pile_num_max;
    public int max_hold;
    public int auction_type0;
    public int auction_type1;
    public int auction_type2;
}
