/// <summary>
/// Home visit rewards: a high, a middle and a low gift bag. Each bag lists host and guest gifts as
/// template id and count. GIFT_BAG_TYPE numbers the bags Low 0 to High 2.
/// </summary>
public class HOME_VISIT_CONFIG : DATA_BASE
{
    public GiftBag high_giftbag;
    public GiftBag middle_giftbag;
    public GiftBag low_giftbag;

    public enum GIFT_BAG_TYPE
    {
        Low = 0,
        Middle = 1,
        High = 2,
    }

    public class GiftBag
    {
        public Gift[] host_gifts;
        public Gift[] guest_gifts;

        public class Gift
        {
            public uint tid;
            public int count;
        }
    }
}
