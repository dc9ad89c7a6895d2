/*
 * Holds every XML config in a process-wide singleton. LoadAll first loads the shared localized
 * text map. For each ConfigType it then asks CreateConfig for a fresh config object and its asset
 * path, loads the asset, parses it through LoadData and stores the result in an array indexed by
 * the enum. Callers fetch a parsed config with GetConfig and resolve text keys with GetConfigText.
 */
using System;
using UnityEngine;
using BelraVex;

public class UEXmlConfigMan
{
    /// <summary>
    /// These values double as indices into mXmlConfigs and the LoadAll loop, so they must stay
    /// consecutive from 0 with Count last. A new type needs an entry before Count, an asset path
    /// constant and a case in CreateConfig.
    /// </summary>
    public enum ConfigType
    {
        ActionName = 0,
        BuffVisual,
        BuffLevelShow,
        Instance,
        SkillShortcut,

        LinkOperate,
        LoginRole,
        UIRejectConf,
        HelpInfo,
        HelpEvent,
        WeaponEnhance,
        Mount,

        BackGroundMusic,
        ScnPreCache,
        GamePreCache,
        SystemSetting,        
        ItemPrice,
        Auction,
        AuctionPrice,

        GemCompose,
        Charge,
		UEClientSpecialConf,        
		UIMiscConf,
        LocalNotify,

        UEUIEventConf,
        HomeInstanceConf,

        Count,
    }

    /// <summary>
    /// Asset paths passed to ResMgr.GetAsset, with their parts joined by '&amp;'.
    /// </summary>
    public const string CLIENT_SPECIAL_CONF = "Config&ClientSpecialConf";
    public const string UI_MISC_CONF = "Config&UIMiscConf";
    public const string UI_REJECT_CONF = "Config&UIRejectConf";
    public const string LOGIN_ROLE_CONF = "Config&LoginRoleConf";

    public const string LINK_OPERATE_CONF = "Config&LinkOperate";

    public const string SERVER_INFO_CONF = "Config&ServerInfoConfig";
    public const string INST_INFO_CONF = "Config&InstanceInfoConfig";
    public const string BUFF_LEVEL_SHOW_CONF = "Config&UIBuffLevelShowConfig";
    public const string UI_STAGE_CONF = "Config&UIStageConfig";
    public const string BUFF_VISUAL_CONF = "Config&BuffVisualConfig";
    public const string ACTION_NAME_CONF = "Config&ActionNameConfig";
    public const string SKILL_SHORTCUT_INFO_CONF = "Config&SkillShortcutConfig";

    public const string HELP_HINT_CONF = "Config&HelpHintConfig";
    public const string HELP_EVENT_CONF = "Config&HelpEventConfig";
    public const string WEAPON_ENHANCE_CONF = "Config&WeaponEnhanceConf";    
    public const string BACKGROUND_MUSIC_CONF = "Config&BackGroundMusicConfig";    
    public const string SCN_PRECACHE_CONF = "Config&ScnPreLoadConfig";
    public const string Game_PRECACHE_CONF = "Config&GamePreLoadConfig";
    public const string SYSTEM_SETTING_CONF = "Config&SystemSettingConf";

    public const string ITME_PRICE_CONF = "Config&ItemPriceConfig";
    public const string AUCTION_CONF = "Config&AuctionConfig";
    public const string AUCTION_PRICE_CONF = "Config&AuctionPriceConfig";
    public const string LOCAL_NOTIRY = "Config&LocolNotifyConfig";

    public const string GEM_COMPOSE = "Config&GemCompose";
    public const string CHARGE = "Config&Charge";

    public const string UI_EVENT_CONF = "Config&UIEventConf";

    public const string HOME_INSTANCE_CONF = "Config&HomeInstanceConf";


    /// <summary>
    /// Created during static initialization, so GetInstance never returns null; the configs stay
    /// empty until LoadAll runs.
    /// </summary>
    private static UEXmlConfigMan msInstance = new UEXmlConfigMan();
    /// <summary>
    /// One slot per ConfigType, null until that type loads successfully.
    /// </summary>
    private UEXmlConfigBase[] mXmlConfigs;

    public UEXmlConfigMan()
    {
        mXmlConfigs = new UEXmlConfigBase[(int)ConfigType.Count];
    }

    public static UEXmlConfigMan GetInstance()
    {
        return msInstance;
    }

    /// <summary>
    /// Shared text lookup used by config parsers, for boss names and enhance level names among
    /// others; it must be filled before they parse.
    /// </summary>
    private StringsMap mConfigTextMap = new StringsMap();
    public string GetConfigText(string key)
    {
        return mConfigTextMap.GetString(key);
    }

    public bool LoadAll()
    {
        // The text map loads first because ParseData in configs such as UEUIMiscConf and
        // UEWeaponEnhanceConf calls GetConfigText. If it fails, no config loads.
        string path = UELanguage.Get().GetLocalizeFilePath("Config&Language&xmlconf_text");
        if (!mConfigTextMap.LoadData(path))
        {
            UELogMan.LogError("load file error! path=" + path);
            return false;
        }

        // Walks every type from 0 up to Count in enum order, so a failure stops the types after it
        // from loading.
        for (ConfigType type = 0; type < ConfigType.Count; type++)
        {
            // We use try...catch block to make sure 1 error in 1 conf file won't affect other file
            try
            {
                string assetPath;
                UEXmlConfigBase cfg = CreateConfig(type, out assetPath);
                // A type without a case in CreateConfig, such as Mount, yields null and is
                // skipped, leaving its slot null.
                if (cfg != null)
                {
                    // If GetAsset's result is not a TextAsset, the as cast gives null, which
                    // LoadData turns into false.
                    var textAsset = BelraVexRoot.ResMgr.GetAsset(assetPath) as TextAsset;                    
                    if (cfg.LoadData(textAsset))
                    {
                        mXmlConfigs[(int)type] = cfg;
                    }
                    else
                    {
                        // A false result ends LoadAll at once with false: later types stay
                        // unloaded and this asset is not released. Only exceptions thrown in this
                        // block reach the catch below and let the loop go on.
                        UELogMan.LogError("Load xml config error : " + type);
                        return false;
                    }
                    textAsset = null;
                    // The asset is released once parsed, since the config object now holds the
                    // parsed data.
                    BelraVexRoot.ResMgr.ReleaseAsset(assetPath, true);
                }
            }
            catch (Exception ex)
            {
                // After an exception the slot stays null and the loop moves to the next type; the
                // method can still return true.
                UELogMan.LogError("Load xml config error : " + type + "\n" + ex.ToString());
            }
        }
        return true;
    }

    /// <summary>
    /// Maps a type to a new, unloaded config object and the asset path of its XML.
    /// </summary>
    private UEXmlConfigBase CreateConfig(ConfigType type, out string assetPath)
    {
        // Stays empty when the type has no case, and the null return tells LoadAll to skip it.
        assetPath = string.Empty;

        UEXmlConfigBase cfg = null;
        switch (type)
        {
            case ConfigType.ActionName:
                cfg = new UEActionNameConf();
                assetPath = ACTION_NAME_CONF;
                break;
            case ConfigType.BuffVisual:
                cfg = new UEBuffVisualConfig();
                assetPath = BUFF_VISUAL_CONF;
                break;
            case ConfigType.BuffLevelShow:
                cfg = new UEBuffLevelShowConfig();
                assetPath = BUFF_LEVEL_SHOW_CONF;
                break;
            case ConfigType.Instance:
                cfg = new UEInstance();
                assetPath = INST_INFO_CONF;
                break;
            case ConfigType.SkillShortcut:
                cfg = new UESkillShortcutConfig();
                assetPath = SKILL_SHORTCUT_INFO_CONF;
                break;
            case ConfigType.LinkOperate:
                cfg = new UELinkOperateConfig();
                assetPath = LINK_OPERATE_CONF;
                break;
            case ConfigType.LoginRole:
                cfg = new UELoginRoleConf();
                assetPath = LOGIN_ROLE_CONF;
                break;
            case ConfigType.UIRejectConf:
                cfg = new UIRejectConf();
                assetPath = UI_REJECT_CONF;
                break;
            case ConfigType.UEClientSpecialConf:
                cfg = new UEClientSpecialConf();
                assetPath = CLIENT_SPECIAL_CONF;
                break;
            case ConfigType.UIMiscConf:
                cfg = new UEUIMiscConf();
                assetPath = UI_MISC_CONF;
                break;
            case ConfigType.HelpInfo:
                cfg = new UEHelpInfoConf();
                assetPath = HELP_HINT_CONF;
                break;
            case ConfigType.HelpEvent:
                cfg = new UEHelpEventConf();
                assetPath = HELP_EVENT_CONF;
                break;
            case ConfigType.WeaponEnhance:
                cfg = new UEWeaponEnhanceConf();
                assetPath = WEAPON_ENHANCE_CONF;
                break;                          
            case ConfigType.BackGroundMusic:
                cfg = new UEBackGroundMusic();
                assetPath = BACKGROUND_MUSIC_CONF;
                break;
            case ConfigType.ScnPreCache:
                cfg = new UEScnPreCacheConfig();
                assetPath = SCN_PRECACHE_CONF;
                break;
            case ConfigType.GamePreCache:
                cfg = new UEGamePreCacheConfig();
                assetPath = Game_PRECACHE_CONF;
                break;
            case ConfigType.SystemSetting:
                cfg = new UESystemSettingConfig();
                assetPath = SYSTEM_SETTING_CONF;
                break;
            case ConfigType.ItemPrice:
                cfg = new UEItemPriceConf();
                assetPath = ITME_PRICE_CONF;
                break;
            case ConfigType.Auction:
                cfg = new UEAuctionConf();
                assetPath = AUCTION_CONF;
                break;
            case ConfigType.AuctionPrice:
                cfg = new UEAuctionPriceConf();
                assetPath = AUCTION_PRICE_CONF;
                break;
            case ConfigType.LocalNotify:
                cfg = new UELocalNotifyConf();
                assetPath = LOCAL_NOTIRY;
                break;
            case ConfigType.GemCompose:
                cfg = new UEGemComposeConf();
                assetPath = GEM_COMPOSE;
                break;
            case ConfigType.Charge:
                cfg = new UEChargeConf();
                assetPath = CHARGE;
                break;
            case ConfigType.UEUIEventConf:
                cfg = new UEUIEventConf();
                assetPath = UI_EVENT_CONF;
                break;
            case ConfigType.HomeInstanceConf:
                cfg = new UEHomeInstanceConf();
                assetPath = HOME_INSTANCE_CONF;
                break;
        }

        return cfg;
    }

    public T GetConfig<T>(ConfigType type) where T : UEXmlConfigBase
    {
        // Throws IndexOutOfRangeException for Count or any other out-of-range value.
        var ret = mXmlConfigs[(int)type];
        // Returns null when the type never loaded. Casting through object lets any T compile, but
        // a T that does not match the stored class throws InvalidCastException, as in
        // GetConfig<UEUIMiscConf>(ConfigType.WeaponEnhance).
        return (T)(object)ret;
    }
}
