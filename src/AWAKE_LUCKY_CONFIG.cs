/// <summary>
/// Config record listing servant ids and advances; each advance holds a star number, percent values
/// and star items given as id and count.
/// </summary>
public class AWAKE_LUCKY_CONFIG : DATA_BASE
{
    public servant[] servants;
    public advance[] advances;

    public class servant
    {
        public int id;
    }

    public class advance
    {
        public int star_num;
        public int[] percent;
        public star_item[] starItems;

        public class star_item
        {
            public int id;
            public int count;
        }
    }
}
