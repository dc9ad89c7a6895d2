/// <summary>
/// Config data for a monster's display and selection: rank, boss type, fade timings, transparency,
/// and which head info and health bars to show.
/// </summary>
public class MONSTER_CONFIG : DATA_BASE
{
    public MonsterRank rank;
    public int boss_type;
    public int can_be_attack;
    public int can_selected;
    public uint disappear_time;
    public int fade_in_out;
    public uint fade_in_empty_time;
    public uint fade_in_time;
    public uint fade_out_time;
    public bool is_transparent;
    public float transparent_alpha;
    public int is_player_shadow;
    public int show_detail_target;
    public int show_extra_hp_bar;
    public int show_head_info;

    /// <summary>
    /// Ranks run from 0 to 2 in the order NORMAL, SILVER, GOLD.
    /// </summary>
    public enum MonsterRank
    {
        NORMAL = 0,
        SILVER = 1,
        GOLD = 2,
    }
}
