/*
 * Loads a gem's essence by template id and copies its type, level, inlay position mask and
 * equipment level bounds into read-only properties. All of these stay zero when no essence is
 * found.
 */
using System.Collections.Generic;

/// <summary>
/// A gem: inlaid into equipment of a level range, at the positions its mask allows, one of each
/// type per equipment.
/// </summary>
public class UEIvtrGem : UEIvtrItem
{
    public UEIvtrGem(uint tid, uint expire) : base(tid, expire)
    {
        DATA_TYPE type;
        DataMan dataMan = UEGlobal.GetDataMan();
        DBEssence = dataMan == null ? null : dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out type) as GEM_ESSENCE;
        if (DBEssence != null)
        {
            Name = DBEssence.name;
            if (DBEssence.item_prop != null)
            {
                InitItemCommonData(DBEssence.item_prop);
            }
            GemType = DBEssence.gem_type;
            GemLevel = DBEssence.gem_level;
            // The whole mask is kept as it is, not a single position.
            GemPos = DBEssence.inlay_pos_mask;
            InlayEquipLvDown = DBEssence.equip_level_min;
            InlayEquipLvUp = DBEssence.equip_level_max;
            InlayLvLimit = DBEssence.inlay_level_limit;
        }
    }

    public GEM_ESSENCE DBEssence { get; private set; }
    public int GemType { get; private set; }
    public int GemLevel { get; private set; }
    public int GemPos { get; private set; }
    public int InlayEquipLvDown { get; private set; }
    public int InlayEquipLvUp { get; private set; }
    public int InlayLvLimit { get; private set; }

    public List<AddonProp> GetAddonPropLst()
    {
        // The props are resolved from the essence's addon package on each call, so every call
        // returns a new list, and an empty one when there is no essence.
        return DBEssence == null ? new List<AddonProp>() : UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.addon_package);
    }
}
