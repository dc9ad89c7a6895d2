/// <summary>
/// Body transform config with uint values for type, name text, skin, weapon, wing, effect level,
/// whole model and skill macro, plus four integer is_ flags.
/// </summary>
public class BODY_TRANSFORM_CONFIG : DATA_BASE
{
    public uint transform_type;
    public uint transform_name_text_id;
    public uint skin_id;
    public uint weapon_id;
    public uint wing_id;
    public uint effect_lvl;
    public uint whole_trans_model;
    public uint addon_skill_macro;
    public int is_detail_target;
    public int is_disable_name_info;
    public int is_replace_shortcut_bar;
    public int is_unsummon_pet;
}
