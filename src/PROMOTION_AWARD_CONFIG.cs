/// <summary>
/// Config data listing VIP entries, each with a cash amount and a reverence count.
/// </summary>
public class PROMOTION_AWARD_CONFIG : DATA_BASE
{
    public VIP_DATA[] Vip_Data;

    public class VIP_DATA
    {
        public int cash;
        public int reverence_num;
    }
}
