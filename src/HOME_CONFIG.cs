/// <summary>
/// Home config: house id, name id, auction base price and livable level config id.
/// </summary>
public class HOME_CONFIG : DATA_BASE
{
    public int house_id;
    public int house_id_name;
    public long auction_base_price;
    public uint livable_level_config;
}
