/// <summary>
/// Config data naming one item id and count for a sacrifice.
/// </summary>
public class SACRIFICE_CONFIG : DATA_BASE
{
    public SACRIFICE_INFO info;

    public class SACRIFICE_INFO
    {
        public int ItemId;
        public int ItemCount;
    }
}
