/*
 * Medal item. The tid constructor loads the medal essence, copies common data and static settings,
 * and builds unscaled base props. SetItemInfo reads dynamic bytes into UEIvtrMedalDynaData, and
 * CalMedalDynaProp then rebuilds the base and dynamic prop lists and scales them by the upgrade
 * config multiplier for the reinforce level. The other members read upgrade and decompose tables
 * indexed by level minus one, compute fight power, and preview next-level props in fresh lists.
 * ChangeReinforceLevel writes a new level and reruns the same rebuild.
 */
using System.Collections.Generic;
using System.IO;
using BelraVex;

/**
 * @类名： UEIvtrMedal
 * @描述： 勋章类
 */
public class UEIvtrMedal : UEIvtrItem
{
    public MILITARY_MEDAL_ESSENCE DBEssence;
    /// <summary>
    /// Null until SetItemInfo receives bytes; methods that need the level or dynamic package IDs
    /// return neutral results without it.
    /// </summary>
    public UEIvtrMedalDynaData DynaData;

    public int medalType;                 //勋章类型
    public bool isExperience;          // 是否体验勋章

    /// <summary>
    /// Props from base_prop_id, scaled by reinforce level once dynamic data exists.
    /// </summary>
    public List<AddonProp> BaseAddonProp = new List<AddonProp>();           // 基础属性
    public int addon_prop_num;             // 附加属性数量
    /// <summary>
    /// Props expanded from the dynamic package IDs, scaled by reinforce level.
    /// </summary>
    public List<AddonProp> AddonPropLst = new List<AddonProp>();            // 动态数据
    public uint upgradeConfigId;            // 强化ID  
    public uint decomposeConfigId;          // 分解ID
    public int maxLevel;                   // 最大强化等级

    /// <summary>
    /// Copied from DynaData.reinforceLv in CalMedalDynaProp and read by GetPower, GetNextLevel and
    /// GetReinforceLv.
    /// </summary>
    public int reinforceLv;               // 当前强化等级

    public UEIvtrMedal(UEIvtrMedal medal)
        : base(medal)
    {
        // The essence is shared, while DynaData and every AddonProp are cloned into the lists made
        // by the field initializers. Changing the copy's props therefore leaves the source
        // untouched.
        DBEssence = medal.DBEssence;
        if (medal.DynaData != null)
        {
            DynaData = medal.DynaData.Clone();
        }
        medalType = medal.medalType;
        isExperience = medal.isExperience;
        if (medal.BaseAddonProp != null)
        {
            for (int i = 0; i < medal.BaseAddonProp.Count; i++)
            {
                BaseAddonProp.Add(medal.BaseAddonProp[i].Clone());
            }
        }
        addon_prop_num = medal.addon_prop_num;
        if (medal.AddonPropLst != null)
        {
            for (int i = 0; i < medal.AddonPropLst.Count; i++)
            {
                AddonPropLst.Add(medal.AddonPropLst[i].Clone());
            }
        }
        upgradeConfigId = medal.upgradeConfigId;
        decomposeConfigId = medal.decomposeConfigId;
        maxLevel = medal.maxLevel;
        reinforceLv = medal.reinforceLv;
    }

    // 构造勋章函数
    public UEIvtrMedal(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_MILITARY_MEDAL;

        DBEssence = UEDataUtil.GetMilitaryMedalEssence(tid);
        if (DBEssence != null)
        {
            InitItemCommonData(DBEssence.item_prop);
            Name = DBEssence.name; 
            //  装备配置属性
            CalMedalProp();
        }
    }

    public override UEIvtrItem Clone()
    {
        return new UEIvtrMedal(this);
    }

    // 设置勋章动态数据
    public override bool SetItemInfo(byte[] info)
    {
        // 执行父类方法
        base.SetItemInfo(info);

        // 是否有动态信息
        if (!DetailDataReady)
        {
            // Without bytes, the previous DynaData and props are kept.
            return false;
        }

        // 读取动态数据
        using (MemoryStream stream = new MemoryStream(info))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Reads one int32 level, then six int32 package IDs, 28 bytes in all; a shorter
                // buffer makes BinaryReader throw EndOfStreamException.
                DynaData = new UEIvtrMedalDynaData();
                DynaData.SetItemInfo(reader);
                reader.Close();
            }
            stream.Close();
        }
        // Rebuilds both prop lists from the new data.
        CalMedalDynaProp();
        return true;
    }

    // 初始化动态数据
    void CalMedalProp()
    {
        if (DBEssence == null)
        {
            return;
        }
        // Static fields from config; BaseAddonProp stays unscaled until CalMedalDynaProp applies
        // the level.
        medalType = DBEssence.item_type;
        isExperience = DBEssence.is_experience;
        BaseAddonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);
        addon_prop_num = DBEssence.prop_num;
        upgradeConfigId = DBEssence.upgrade_config_id;
        decomposeConfigId = DBEssence.decompose_config_id;
        maxLevel = DBEssence.max_level;
    }

    // 初始化动态数据
    void CalMedalDynaProp()
    {
        if (DynaData == null)
        {
            return;
        }
        // Both lists are rebuilt from their packages on every call. Scaling is therefore applied
        // to config values, never to already scaled ones, when the level changes.
        AddonPropLst.Clear();
        BaseAddonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);
        List<AddonProp> props = new List<AddonProp>();
        for (int index = 0; index < DynaData.addon_props.Length; index++)
        {
            props = UEPropUtil.GetAddonPropsByAddonPackID(DynaData.addon_props[index]);
            AddonPropLst.AddRange(props);
        }
        reinforceLv = DynaData.reinforceLv;
        // Levels outside 1..maxLevel leave the props unscaled.
        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv > maxLevel)
        {
            return;
        }
        AmendAllPropValueByLevel(DynaData.reinforceLv);
    }

    // 修正所有属性值根据等级
    private void AmendAllPropValueByLevel(int level)
    {
        AmendPropValueByLevel(BaseAddonProp, level);
        AmendPropValueByLevel(AddonPropLst, level);
    }

    // 修正属性值根据等级
    private void AmendPropValueByLevel(List<AddonProp> addonProp, int level)
    {
        if (DBEssence == null || addonProp == null || DynaData == null)
        {
            return;
        }
        // The multiplier for level n is addon_prop_add[n - 1] + 1. E.g. 0.3 at level 3 turns
        // intValue 100 into the FloatToInt of 130 and floatValue 0.05 into 0.065. Values are
        // changed in place.
        MILITARY_MEDAL_UPGRADE_CONFIG upgradeConfig = GetUpgradeConfig(DBEssence.upgrade_config_id);
        if (upgradeConfig == null)
        {
            return;
        }

        // Levels past the upgrade table length leave the values as they are.
        if (level <= 0 || level > upgradeConfig.addon_prop_add.Length)
        {
            return;
        }

        for (int i = 0; i < addonProp.Count; i++)
        {
            if (addonProp[i].isInt)
            {
                addonProp[i].intValue = UEMathUtil.FloatToInt(addonProp[i].intValue * (upgradeConfig.addon_prop_add[level - 1] + 1), 0);
            }
            else
            {
                addonProp[i].floatValue = addonProp[i].floatValue * (upgradeConfig.addon_prop_add[level - 1] + 1);
            }
        }
    }

    // 获取当前分解增加功勋点
    public int GetCurrentDecomposeMeritorious()
    {
        // Returns decompose_meritorious[level - 1], so level 2 reads index 1. Returns 0 when data
        // is missing or the level is outside 1..max_level or the table.
        MILITARY_MEDAL_DECOMPOSE_CONFIG decomposeConfig = GetCurrentDecomposeConfig();
        if (decomposeConfig == null || DBEssence == null || DynaData == null)
        {
            return 0;
        }
        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv > DBEssence.max_level)
        {
            return 0;
        }

        if (DynaData.reinforceLv > decomposeConfig.decompose_meritorious.Length)
        {
            return 0;
        }
        return decomposeConfig.decompose_meritorious[DynaData.reinforceLv - 1];
    }

    // 获取当前强化消耗功勋点
    public int GetCurrentUpgradeMeritorious()
    {
        // Returns need_meritorious for the current level, indexed like the decompose table.
        // Returns 0 when data is missing, or the level is 0, above max_level or past the table.
        MILITARY_MEDAL_UPGRADE_CONFIG upgradeConfig = GetCurrentUpgradeConfig();
        if (upgradeConfig == null || DBEssence == null || DynaData == null)
        {
            return 0;
        }

        if (DynaData.reinforceLv == 0 || DynaData.reinforceLv > DBEssence.max_level)
        {
            return 0;
        }

        if (DynaData.reinforceLv > upgradeConfig.need_meritorious.Length)
        {
            return 0;
        }
        return upgradeConfig.need_meritorious[DynaData.reinforceLv - 1];
    }

    // 获取当前强化消耗Config
    public MILITARY_MEDAL_UPGRADE_CONFIG GetCurrentUpgradeConfig()
    {
        if (DBEssence == null)
        {
            return null;
        }
        return GetUpgradeConfig(DBEssence.upgrade_config_id);
    }

    // 获取当前分解增加功勋点Config
    public MILITARY_MEDAL_DECOMPOSE_CONFIG GetCurrentDecomposeConfig()
    {
        if (DBEssence == null)
        {
            return null;
        }
        return GetDecomposeConfig(DBEssence.decompose_config_id);
    }

    // 获取所有库附加属性
    public List<AddonProp> GetAllStorageAddonProps()
    {
        if (DBEssence == null)
        {
            return new List<AddonProp>();
        }
        // Concatenates storage props for every prop_config_id, skipping null results.
        List<AddonProp> storageAddonProps = new List<AddonProp>();
        List<AddonProp> addonProps = new List<AddonProp>();
        for (int i = 0; i < DBEssence.prop_config_id.Length; i++)
        {
            addonProps.Clear();
            addonProps = UEPropUtil.GetAddonPropsByStorageID(DBEssence.prop_config_id[i]);
            if (addonProps != null)
                storageAddonProps.AddRange(addonProps);
        }

        return storageAddonProps;
    }

    // 获取勋章战力
    public int GetPower()
    {
        int power = 0;
        if (DBEssence == null)
        {
            return power;
        }
        if (DynaData == null)
        {
            return power;
        }
        // Power is computed from the unscaled packages: base_prop_id plus all six dynamic IDs. It
        // is then scaled by addon_prop_add[reinforceLv - 1] + 1 and truncated by the int cast,
        // e.g. 1000 with 0.25 gives 1250.
        List<uint> listPackID = new List<uint>();
        listPackID.Add(DBEssence.base_prop_id);
        for (int i = 0; i < DynaData.addon_props.Length; i++)
        {
            listPackID.Add(DynaData.addon_props[i]);
        }
        power = UEPropUtil.GetFightPowerByAddonPackIDs(listPackID);

        MILITARY_MEDAL_UPGRADE_CONFIG upgradeConfig = GetCurrentUpgradeConfig();
        if (upgradeConfig != null && reinforceLv > 0 && reinforceLv <= upgradeConfig.addon_prop_add.Length)
        {
            power =(int)(power * (upgradeConfig.addon_prop_add[reinforceLv - 1] + 1));
        }
        return power;
    }

    // 获取强化等级字符串
    public string GetLevelStr()
    {
        return UEGlobal.GetString("LEVEL") + reinforceLv;
    }

    // 获取下一个强化等级
    public int GetNextLevel()
    {
        // At the top level the current level is returned again.
        if (IsMaxLevel())
        {
            return reinforceLv;
        }
        return reinforceLv + 1;
    }

    // 获取下一个强化等级字符换
    public string GetNextLevelStr()
    {
        return UEGlobal.GetString("LEVEL") + GetNextLevel();
    }

    // 是否能强化
    public bool CanUpgrade()
    {
        return !IsMaxLevel();
    }

    // 是否是最高等级
    public bool IsMaxLevel()
    {
        // Missing data or a level of 0 or below also counts as max, so CanUpgrade is false. E.g.
        // with max_level 10, level 10 is max and 9 is not.
        if (DynaData == null || DBEssence == null)
        {
            return true;
        }
        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv >= DBEssence.max_level)
        {
            return true;
        }
        return false;
    }

    // 获取强化后增加的BaseAddonList 
    public List<AddonProp> GetNextLevelBaseAddonProp()
    {
        if (DBEssence == null || DynaData == null)
        {
            return new List<AddonProp>();
        }
        if (IsMaxLevel())
        {
            return new List<AddonProp>();
        }
        // Builds a fresh list for level + 1 without touching the current props; the upgrade table
        // bounds can still leave it unscaled.
        List<AddonProp> addonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);
        AmendPropValueByLevel(addonProp, DynaData.reinforceLv + 1);
        return addonProp;
    }

    // 获取强化后增加的AddonList 
    public List<AddonProp> GetNextLevelAddonPropList()
    {
        if (DBEssence == null || DynaData == null)
        {
            return new List<AddonProp>();
        }
        if (IsMaxLevel())
        {
            return new List<AddonProp>();
        }
        // Same approach as GetNextLevelBaseAddonProp, applied to the dynamic packages.
        List<AddonProp> addonPropList = new List<AddonProp>();
        addonPropList.Clear();
        List<AddonProp> propList = new List<AddonProp>();
        for (int index = 0; index < DynaData.addon_props.Length; index++)
        {
            propList = UEPropUtil.GetAddonPropsByAddonPackID(DynaData.addon_props[index]);
            addonPropList.AddRange(propList);
        }
        AmendPropValueByLevel(addonPropList, DynaData.reinforceLv + 1);
        return addonPropList;
    }


    // 强化勋章
    public void ChangeReinforceLevel(int level)
    {
        // Levels outside 1..maxLevel are ignored. Otherwise the level is written into DynaData and
        // every prop is recomputed.
        if (level <= 0 || level > maxLevel)
        {
            return;
        }
        DynaData.reinforceLv = level;
        CalMedalDynaProp();
    }

    public override int GetReinforceLv()
    {
        return reinforceLv;
    }

    /// <summary>
    /// 获取强化配置Config
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MILITARY_MEDAL_UPGRADE_CONFIG GetUpgradeConfig(uint tid)
    {
        // Config lookup by upgrade config ID, used by the instance methods.
        return UEDataUtil.GetMilitaryUpgradeConfig(tid);
    }

    /// <summary>
    /// 分解增加功勋点Config
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MILITARY_MEDAL_DECOMPOSE_CONFIG GetDecomposeConfig(uint tid)
    {
        return UEDataUtil.GetMilitaryDecomposeConfig(tid);
    }
}
