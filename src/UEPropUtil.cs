using System.Collections.Generic;

/// <summary>
/// Turns addon packages (the props an item, soul or gem adds) into AddonProp lines and tells
/// their fight power.
/// </summary>
public class UEPropUtil
{
    /// <summary>
    /// The props of addon package packID; an unknown package adds none.
    /// </summary>
    public static List<AddonProp> GetAddonPropsByAddonPackID(uint packID)
    {
        List<AddonProp> props = new List<AddonProp>();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (packID == 0 || dataMan == null)
            return props;
        DATA_TYPE type;
        ADDON_PACKAGE_CONFIG conf = dataMan.GetData(packID, ID_SPACE.ID_SPACE_CONFIG, out type) as ADDON_PACKAGE_CONFIG;
        if (conf == null)
            return props;
        AddonProp prop = new AddonProp();
        prop.addonPackageConf = conf;
        prop.desc = dataMan.GetTextByID(conf.desc_text);
        prop.basePower = conf.fight_power;
        prop.ratio = 1.0f;
        props.Add(prop);
        return props;
    }

    /// <summary>
    /// A prop's power is its package's power scaled by the prop's ratio.
    /// </summary>
    public static int GetAddonPropFightPower(AddonProp prop)
    {
        if (prop == null)
            return 0;
        return (int)(prop.basePower * (prop.ratio > 0 ? prop.ratio : 1.0f));
    }

    public static string GetPropTypeDesc(uint type)
    {
        return UEGlobal.GetString("PROP_TYPE_" + type);
    }

    /// <summary>
    /// The props of each package of a list, one after the other.
    /// </summary>
    public static List<AddonProp> GetAddonPropsByAddonPackIDs(List<uint> packIDs)
    {
        List<AddonProp> props = new List<AddonProp>();
        if (packIDs == null)
            return props;
        for (int i = 0; i < packIDs.Count; i++)
            props.AddRange(GetAddonPropsByAddonPackID(packIDs[i]));
        return props;
    }

    public static List<string> GetAddonPropsDescByAddonPackID(uint packID)
    {
        List<string> descs = new List<string>();
        foreach (AddonProp prop in GetAddonPropsByAddonPackID(packID))
            descs.Add(prop.desc);
        return descs;
    }

    public static int GetFightPowerByAddonPackID(uint packID)
    {
        int power = 0;
        foreach (AddonProp prop in GetAddonPropsByAddonPackID(packID))
            power += GetAddonPropFightPower(prop);
        return power;
    }

    public static int GetFightPowerByAddonPackIDs(List<uint> packIDs)
    {
        int power = 0;
        foreach (AddonProp prop in GetAddonPropsByAddonPackIDs(packIDs))
            power += GetAddonPropFightPower(prop);
        return power;
    }

    /// <summary>
    /// Props of the same type and kind added into one line each, in the order first met.
    /// </summary>
    public static List<AddonProp> MergeAddons(List<AddonProp> addons)
    {
        List<AddonProp> merged = new List<AddonProp>();
        if (addons == null)
            return merged;
        for (int i = 0; i < addons.Count; i++)
        {
            AddonProp a = addons[i];
            if (a == null)
                continue;
            AddonProp same = merged.Find(delegate(AddonProp m) { return m.type == a.type && m.isInt == a.isInt && m.addonPackageConf == null && a.addonPackageConf == null; });
            if (same != null)
            {
                same.Add(a);
                continue;
            }
            AddonProp copy = new AddonProp();
            copy.refineAddonConf = a.refineAddonConf;
            copy.addonPackageConf = a.addonPackageConf;
            copy.equip = a.equip;
            copy.type = a.type;
            copy.isInt = a.isInt;
            copy.intValue = a.intValue;
            copy.floatValue = a.floatValue;
            copy.desc = a.desc;
            copy.ratio = a.ratio;
            copy.basePower = a.basePower;
            merged.Add(copy);
        }
        return merged;
    }

    public static List<AddonProp> GetAddonPropsMergedByAddonPackIDs(List<uint> packIDs)
    {
        return MergeAddons(GetAddonPropsByAddonPackIDs(packIDs));
    }

    /// <summary>
    /// The props a storage gives: a refine storage names its refine addons.
    /// </summary>
    public static List<AddonProp> GetAddonPropsByStorageID(int storageID)
    {
        List<AddonProp> props = new List<AddonProp>();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (storageID <= 0 || dataMan == null)
            return props;
        DATA_TYPE type;
        object data = dataMan.GetData((uint)storageID, ID_SPACE.ID_SPACE_CONFIG, out type);
        REFINE_ADDON_CONFIG refine = data as REFINE_ADDON_CONFIG;
        if (refine != null)
        {
            AddonProp prop = new AddonProp();
            prop.refineAddonConf = refine;
            prop.type = refine.prop_type;
            prop.desc = dataMan.GetTextByID(refine.desc_text);
            prop.ratio = 1.0f;
            prop.basePower = (int)refine.combat;
            props.Add(prop);
            return props;
        }
        return GetAddonPropsByAddonPackID((uint)storageID);
    }

    /// <summary>
    /// The power of a refine addon at a count: its combat value per point times the count.
    /// </summary>
    public static int GetRefineAddonFightPower(REFINE_ADDON_CONFIG config, int count, float combat, UEIvtrEquip equip)
    {
        if (config == null)
            return 0;
        return (int)(combat * count);
    }
}
