/// <summary>
/// A DATA_BASE record for a skin: male and female model ids, a prof_mask, unlock settings and an
/// array of unlock equip ids.
/// </summary>
public class SKIN_CONFIG : DATA_BASE
{
    public uint male_model;
    public uint female_model;
    public int prof_mask;
    public uint unlock_type;
    public uint unlock_item_id;
    public int unlock_item_num_forever;
    public uint[] unlock_equip_ids;
}
