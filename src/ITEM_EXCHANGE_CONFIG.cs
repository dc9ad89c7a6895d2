/// <summary>
/// Item exchange config. It names the item given, its count and bind flag, and its costs in money,
/// bind cash, cash, repu, store exp and ITEM_NUM id/count pairs. Its limits and requirements cover
/// a player level range, fight power, repu, tower layer and league level.
/// </summary>
public class ITEM_EXCHANGE_CONFIG : DATA_BASE
{
    public uint item_id;
    public int item_count;
    public int is_bind;
    public bool confirm_again;
    public int cost_money;
    public int cost_bindcash;
    public int cost_cash;
    public uint cost_repu;
    public int cost_repu_value;
    public int cost_store_exp;
    public ITEM_NUM[] cost_items;
    public uint is_limited;
    public int reset_type;
    public int require_player_level_min;
    public int require_player_level_max;
    public int require_fight_power;
    public uint require_repu;
    public int require_repu_value;
    public int tower_layer;
    public int unlock_need_league_lvl;

    public class ITEM_NUM
    {
        public uint id;
        public int count;
    }
}
