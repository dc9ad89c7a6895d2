/*
 * Builds an equipment soul from the essence that the data manager finds by its template id,
 * keeping the soul's star, its base addon and a list of rolled addons that SetItemInfo refills
 * from the detail bytes. The refine config lists and the suite steps are looked up again on each
 * call from ids in the essence, through the same data manager. They come back as new lists, which
 * are empty when the essence or the data manager is missing.
 */
using System.Collections.Generic;
using LANRAREL.Common;

/// <summary>
/// An equipment soul: inlaid into equipment, it adds its base prop, its rolled addon props and,
/// with enough souls of its suite, the suite's props.
/// </summary>
public class UEIvtrEquipSoul : UEIvtrItem
{
    public UEIvtrEquipSoul(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_EQUIPSOUL;
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        DBEssence = dataMan == null ? null : dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out type) as EQUIPSOUL_ESSENCE;
        // The list is made even when no essence is found, so SetItemInfo and callers can use it
        // without a null check.
        AddonPropLst = new List<AddonProp>();
        if (DBEssence != null)
        {
            Name = DBEssence.name;
            if (DBEssence.item_prop != null)
            {
                InitItemCommonData(DBEssence.item_prop);
            }
            Star = (uint)DBEssence.star;
            List<AddonProp> baseProps = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_addon);
            // Only the first prop of the base addon pack is kept; an empty pack leaves the base
            // prop null.
            BaseAddonProp = baseProps.Count > 0 ? baseProps[0] : null;
        }
    }

    public EQUIPSOUL_ESSENCE DBEssence { get; private set; }
    public uint Star { get; private set; }
    public AddonProp BaseAddonProp { get; private set; }
    public List<AddonProp> AddonPropLst { get; private set; }

    /// <summary>
    /// The detail bytes hold the count of rolled addons and each addon's id.
    /// </summary>
    public override bool SetItemInfo(byte[] info)
    {
        base.SetItemInfo(info);
        // Cleared before the length check, so null or empty bytes return false and leave no addons
        // from a previous call.
        AddonPropLst.Clear();
        if (info == null || info.Length == 0)
            return false;
        OctetsStream os = new OctetsStream(new Octets(info));
        // The layout is an int count followed by that many ints, each an addon pack id whose props
        // are all appended; for example, count 2 with ids 5 and 9 appends the props of pack 5,
        // then those of pack 9.
        int count = os.unmarshal_int();
        for (int i = 0; i < count; i++)
        {
            AddonPropLst.AddRange(UEPropUtil.GetAddonPropsByAddonPackID((uint)os.unmarshal_int()));
        }
        return true;
    }

    public string GetPartIcon()
    {
        return DBEssence == null ? string.Empty : DBEssence.part_icon;
    }

    public List<REFINE_ADDON_CONFIG> GetAllAddonPropLst()
    {
        return GetRefineConfigs(DBEssence == null ? null : DBEssence.addon_list);
    }

    public List<REFINE_ADDON_CONFIG> GetAllBasePropLst()
    {
        return GetRefineConfigs(DBEssence == null ? null : DBEssence.base_list);
    }

    /// <summary>
    /// Each id is looked up in the config space, and only results that are refine addon configs are
    /// kept, so unknown ids are skipped and the result can be shorter than the id array.
    /// </summary>
    private static List<REFINE_ADDON_CONFIG> GetRefineConfigs(uint[] ids)
    {
        List<REFINE_ADDON_CONFIG> lst = new List<REFINE_ADDON_CONFIG>();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (ids == null || dataMan == null)
            return lst;
        for (int i = 0; i < ids.Length; i++)
        {
            DATA_TYPE type;
            REFINE_ADDON_CONFIG conf = dataMan.GetData(ids[i], ID_SPACE.ID_SPACE_CONFIG, out type) as REFINE_ADDON_CONFIG;
            if (conf != null)
                lst.Add(conf);
        }
        return lst;
    }

    /// <summary>
    /// The steps of the soul's suite, each with the soul count that opens it.
    /// </summary>
    public List<SuiteInfo> GetSuitProp()
    {
        List<SuiteInfo> lst = new List<SuiteInfo>();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (DBEssence == null || dataMan == null)
            return lst;
        DATA_TYPE type;
        SUITE_CONFIG suite = dataMan.GetData(DBEssence.id_suit, ID_SPACE.ID_SPACE_CONFIG, out type) as SUITE_CONFIG;
        if (suite == null || suite.active_addon_id == null)
            return lst;
        for (int i = 0; i < suite.active_addon_id.Length; i++)
        {
            // Index i holds the step opened by i + 1 souls, and zero ids are skipped; for example,
            // ids {0, 7, 0, 8} give steps for 2 souls and for 4 souls.
            if (suite.active_addon_id[i] == 0)
                continue;
            SuiteInfo info = new SuiteInfo();
            info.SoulNum = i + 1;
            info.addonLst = UEPropUtil.GetAddonPropsByAddonPackID(suite.active_addon_id[i]);
            lst.Add(info);
        }
        return lst;
    }
}
