/// <summary>
/// Casting template: materials with counts, money needed, and a replacement item id and count.
/// </summary>
public class CASTING_EQUIP_CONFIG : DATA_BASE
{
    public MATERIAL[] materials;
    public long needMoney;
    public uint replace_id;
    public uint replace_num;

    public class MATERIAL
    {
        public uint itemId;
        public int itemNum;
    }
}
