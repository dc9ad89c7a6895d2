/// <summary>
/// An equipment template that extends DATA_ESSENCE with level and requirement fields, combat stats,
/// ids of other configs and four model file ids. DlgWeaponPreivew resolves file_model_male or
/// file_model_female through the data manager's GetPathByID, and falls back to the _l pair when
/// that path is empty.
/// </summary>
public class EQUIPMENT_ESSENCE : DATA_ESSENCE
{
    public int level;
    public int equip_type;
    public uint equip_mask;
    public int require_level;
    public uint require_gender;
    public uint character_combo_id;
    public int min_dmg;
    public int max_dmg;
    public int defence;
    public int hp;
    public int mp;
    public int hit;
    public int dodge;
    public int fight_power;
    public uint gem_slot_num;
    public int addon_num;
    public int prop_ran_id;
    public uint id_suit_conf;
    public int show_suit_flag;
    public uint ext_ID;
    public uint id_enhance_data_conf;
    public uint[] id_prop_storage;
    public bool can_upgrade;
    public uint upgrade_config_id;
    public uint casting_tmpl_id;
    public uint decompose_conf_id;
    public int equipsoul_limit_star;
    public int max_advance_level;
    public uint file_model_male;
    public uint file_model_female;
    public uint file_model_male_l;
    public uint file_model_female_l;
}
