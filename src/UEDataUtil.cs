/*
 * Typed getters over DataMan's templates. Each getter fetches an id in an id space and casts the
 * result to the expected template class. A single-instance config is read under its fixed id, and
 * the other getters take the id from the caller. The file also converts strings to and from Octets
 * and wraps Octets in a little-endian stream for unmarshalling. Every getter returns null when
 * DataMan is absent, the id is unknown, or the template stored there is of another class.
 */
using System.Text;
using LANRAREL.Common;

/// <summary>
/// Typed access to the templates in DataMan, and the text conversions of the protocols. A config
/// of which the game has one is kept under its fixed id below.
/// </summary>
public static class UEDataUtil
{
    /// <summary>
    /// These ids are looked up in the config id space, so an id that holds no template of the
    /// expected class makes its getter return null.
    /// </summary>
    public const uint SPECIAL_ID_CONFIG_ID = 1;
    public const uint PLAYER_LEVELEXP_CONFIG_ID = 385;
    public const uint ARENA_CONFIG_ID = 3;
    public const uint CAMP_BATTLE_CONFIG_ID = 4;
    public const uint ENEMY_FACTION_CONFIG_ID = 5;
    public const uint FATIGUE_CONFIG_ID = 6;
    public const uint HOME_COMFORT_CONFIG_ID = 8;
    public const uint HOME_VISIT_CONFIG_ID = 9;
    public const uint LEAGUE_ACTIVITY_CONFIG_ID = 10;
    public const uint PROMOTION_AWARD_CONFIG_ID = 11;
    public const uint RED_PACKET_CONFIG_ID = 12;
    public const uint REPUTATION_CONFIG_ID = 13;
    public const uint SERVER_PROGRESS_CONFIG_ID = 14;
    public const uint VIP_CONFIG_ID = 15;
    public const uint WIPEOUT_WEEK_TASK_CONFIG_ID = 16;
    public const uint ENHANCE_LEVEL_LIMIT_CONFIG_ID = 1105;
    public const uint LATTICE_COLOR_CONFIG_ID = 4201;
    public const uint LATTICE_GENERAL_CONFIG_ID = 4302;
    // The class config of profession p has the id CHARACTER_CLASS_CONFIG_ID + p.
    public const uint CHARACTER_CLASS_CONFIG_ID = 100;

    /// <summary>
    /// The `as` cast turns a template of another class into null instead of throwing. The DATA_TYPE
    /// that GetData reports is not used.
    /// </summary>
    private static T Get<T>(uint id, uint idSpace) where T : DATA_BASE
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
        {
            return null;
        }
        DATA_TYPE type;
        return dataMan.GetData(id, idSpace, out type) as T;
    }

    /// <summary>
    /// Most getters below read the config id space. Only the essence getters further down use
    /// another space.
    /// </summary>
    private static T GetConfig<T>(uint id) where T : DATA_BASE
    {
        return Get<T>(id, ID_SPACE.ID_SPACE_CONFIG);
    }

    public static SPECIAL_ID_CONFIG GetSpecialIDConfig() { return GetConfig<SPECIAL_ID_CONFIG>(SPECIAL_ID_CONFIG_ID); }
    public static ARENA_CONFIG GetArenaConfig() { return GetConfig<ARENA_CONFIG>(ARENA_CONFIG_ID); }
    public static CampBattleConfig GetCampBattleConfig() { return GetConfig<CampBattleConfig>(CAMP_BATTLE_CONFIG_ID); }
    public static ENEMY_FACTION_CONFIG GetEnemyFactionConfig() { return GetConfig<ENEMY_FACTION_CONFIG>(ENEMY_FACTION_CONFIG_ID); }
    public static ENHANCE_LEVEL_LIMIT_CONFIG GetEnhanceLevelConfig() { return GetConfig<ENHANCE_LEVEL_LIMIT_CONFIG>(ENHANCE_LEVEL_LIMIT_CONFIG_ID); }
    public static FATIGUE_CONFIG GetFatigueConfig() { return GetConfig<FATIGUE_CONFIG>(FATIGUE_CONFIG_ID); }
    public static HOME_COMFORT_CONFIG GetHomeComfortConfig() { return GetConfig<HOME_COMFORT_CONFIG>(HOME_COMFORT_CONFIG_ID); }
    public static HOME_VISIT_CONFIG GetHomeVistConfig() { return GetConfig<HOME_VISIT_CONFIG>(HOME_VISIT_CONFIG_ID); }
    public static LATTICE_COLOR_CONFIG GetLatticeColorConfig() { return GetConfig<LATTICE_COLOR_CONFIG>(LATTICE_COLOR_CONFIG_ID); }
    public static LATTICE_GENERAL_CONFIG GetLatticeGeneralConfig() { return GetConfig<LATTICE_GENERAL_CONFIG>(LATTICE_GENERAL_CONFIG_ID); }
    public static LEAGUE_ACTIVITY_CONFIG GetLeagueActivityConfig() { return GetConfig<LEAGUE_ACTIVITY_CONFIG>(LEAGUE_ACTIVITY_CONFIG_ID); }
    public static PROMOTION_AWARD_CONFIG GetPromotionAwardConfig() { return GetConfig<PROMOTION_AWARD_CONFIG>(PROMOTION_AWARD_CONFIG_ID); }
    public static RED_PACKET_CONFIG GetRedPacketConfig() { return GetConfig<RED_PACKET_CONFIG>(RED_PACKET_CONFIG_ID); }
    public static REPUTATION_CONFIG GetReputationConfig() { return GetConfig<REPUTATION_CONFIG>(REPUTATION_CONFIG_ID); }
    public static ServerProgressConfig GetServerProgressConfig() { return GetConfig<ServerProgressConfig>(SERVER_PROGRESS_CONFIG_ID); }
    public static VIP_CONFIG GetVipConfig() { return GetConfig<VIP_CONFIG>(VIP_CONFIG_ID); }
    public static WIPEOUT_WEEK_TASK_CONFIG GetWipeoutWeekTaskConfig() { return GetConfig<WIPEOUT_WEEK_TASK_CONFIG>(WIPEOUT_WEEK_TASK_CONFIG_ID); }

    /// <summary>
    /// Profession 3 reads id 103. In the default unchecked arithmetic a negative profession wraps,
    /// so -1 becomes 100 + 4294967295, which is 99.
    /// </summary>
    public static CHARACTER_CLASS_CONFIG GetCharacterClassConfig(int profession) { return GetConfig<CHARACTER_CLASS_CONFIG>(CHARACTER_CLASS_CONFIG_ID + (uint)profession); }
    /// <summary>
    /// These getters take a full template id from the caller instead of a fixed one.
    /// </summary>
    public static DYNAMIC_INSTANCE_CONFIG GetDungeonConfig(uint id) { return GetConfig<DYNAMIC_INSTANCE_CONFIG>(id); }
    public static MILITARY_MEDAL_DECOMPOSE_CONFIG GetMilitaryDecomposeConfig(uint id) { return GetConfig<MILITARY_MEDAL_DECOMPOSE_CONFIG>(id); }
    public static MILITARY_MEDAL_UPGRADE_CONFIG GetMilitaryUpgradeConfig(uint id) { return GetConfig<MILITARY_MEDAL_UPGRADE_CONFIG>(id); }
    public static MOUNT_CONFIG GetMountConfig(uint id) { return GetConfig<MOUNT_CONFIG>(id); }
    public static PATH_MOVE_CONFIG GetPathMoveConfig(uint id) { return GetConfig<PATH_MOVE_CONFIG>(id); }
    public static ADDON_PROPERTY_CONFIG GetPropertyConfigByAddOnID(uint id) { return GetConfig<ADDON_PROPERTY_CONFIG>(id); }
    public static WING_CONFIG GetWingConfig(uint id) { return GetConfig<WING_CONFIG>(id); }
    // A wing's quenching config, which its WING_CONFIG names as it names its upgrade config.
    public static WING_QUENCHING_CONFIG GetWingQuenchingConfig(uint wingId)
    {
        WING_CONFIG wing = GetWingConfig(wingId);
        // This makes two lookups and returns null when either the wing or its quenching template
        // is missing.
        return wing == null ? null : GetConfig<WING_QUENCHING_CONFIG>(wing.quenching_tid);
    }
    public static WING_UPGRADE_CONFIG GetWingUpgradeConfig(uint id) { return GetConfig<WING_UPGRADE_CONFIG>(id); }

    /// <summary>
    /// These three getters read the essence id space, where item templates are kept, so the same
    /// number can name a different template here than in the config space.
    /// </summary>
    public static EQUIPMENT_ESSENCE GetEquipEssence(uint id) { return Get<EQUIPMENT_ESSENCE>(id, ID_SPACE.ID_SPACE_ESSENCE); }
    public static MILITARY_MEDAL_ESSENCE GetMilitaryMedalEssence(uint id) { return Get<MILITARY_MEDAL_ESSENCE>(id, ID_SPACE.ID_SPACE_ESSENCE); }
    public static TASKDICE_ESSENCE GetQuickUseItemConfig(uint id) { return Get<TASKDICE_ESSENCE>(id, ID_SPACE.ID_SPACE_ESSENCE); }

    // Callers pass the id as they hold it, signed or not.
    public static string GetItemName(long id)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        // Casting long to uint keeps the low 32 bits, so -1 becomes 4294967295. A missing DataMan
        // gives an empty name.
        return dataMan == null ? string.Empty : dataMan.GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, (uint)id);
    }

    /// <summary>
    /// A single item of the template, for showing it; null for an unknown id.
    /// </summary>
    public static UEIvtrItem GetIvrtInfo(uint id)
    {
        // UECommonAward.GetCommonItemIcon calls this only for a template id above 0, and it shows
        // an empty icon when the result is null.
        return UEIvtrItem.CreateItem(id, 0, 1);
    }

    // Texts of the link protocols are UTF-16LE.
    public static Octets MarshalString(string text)
    {
        // Encoding.Unicode writes UTF-16LE with two bytes per character, so "ab" becomes 4 bytes.
        // A null text becomes an empty byte array instead of throwing.
        return new Octets(Encoding.Unicode.GetBytes(text != null ? text : string.Empty));
    }

    public static string UnmarshalString(Octets octets)
    {
        // A null argument gives an empty string, so callers can display or compare the result
        // without a null check.
        return octets == null ? string.Empty : octets.UnmarshalString();
    }

    /// <summary>
    /// A little-endian stream over a copy of the bytes, read from the start.
    /// </summary>
    public static OctetsStreamLE ConvertOctetsToLE(Octets octets)
    {
        // A null argument gives an empty stream, so a later read fails on its first value instead
        // of at this call.
        OctetsStreamLE os = new OctetsStreamLE();
        if (octets != null)
        {
            // Inserting at position 0 puts the bytes at the start of the stream, so reads begin at
            // the first byte.
            os.insert(0, octets);
        }
        return os;
    }
}
