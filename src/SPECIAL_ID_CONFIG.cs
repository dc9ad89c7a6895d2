/// <summary>
/// A DATA_BASE record of single game-wide settings, each an int except two int arrays
/// (element_wing_tid and send_flowers). It covers gem inlay and unlay money, the max pack size and
/// the duel time limit, and the unlock levels for mount equip, military titles and four quick
/// actions. It also holds three use_*_ForbidAutoreborn values, the spread award count, level and
/// tid, and the ids, costs and VIP limits for refreshing and wiping out bounty tasks.
/// </summary>
public class SPECIAL_ID_CONFIG : DATA_BASE
{
    public int dec_rage;
    public int default_task_fix_conf_id;
    public int[] element_wing_tid;
    public int gem_inlay_money;
    public int gem_unlay_money;
    public int max_pack_size;
    public int mount_equip_unlock_level;
    public int player_duel_max_time;
    public int refresh_bounty_task_cash;
    public int refresh_bounty_task_tid;
    public int use_CampBattle_ForbidAutoreborn;
    public int use_LeagueWar_ForbidAutoreborn;
    public int use_SpecialArean_ForbidAutoreborn;
    public int military_title_open_need_level;
    public int quick_action_lvl_active_flash;
    public int quick_action_lvl_active_servant;
    public int quick_action_lvl_free_lottery;
    public int quick_action_lvl_unlock_mount;
    public int[] send_flowers;
    public int spread_award_count;
    public int spread_award_level;
    public int spread_award_tid;
    public int wipeout_bounty_swap_item_novip;
    public int wipeout_bounty_swap_item_vip;
    public int wipeout_bounty_task_cash;
    public int wipeout_bounty_task_item_id;
    public int wipeout_bounty_task_min_vip_level;
}
