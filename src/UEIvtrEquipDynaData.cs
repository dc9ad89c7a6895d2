using LANRAREL.Common;

/// <summary>
/// What a piece of equipment got after it was made: enhance and upgrade levels, refine lines
/// (with their lock flags), rolled prop ratios, the recast in waiting, inlaid gems, its advance
/// and its inlaid soul. SetItemInfo reads them from the item's detail bytes.
/// </summary>
public class UEIvtrEquipDynaData
{
    public class RefineAddOn
    {
        public int id;
        public float ratio;
    }

    public class PropRatio
    {
        public float dmg;
        public float dmg_var;
        public float attack;
        public float def;
        public float armor;
        public float max_hp;
    }

    public int enhance_level;
    public int upgrade_level;
    public int flags;
    public int spec_addon_group;
    public int recast_spec_addon_group;
    public bool recast_flags_complete;
    public PropRatio prop_ratio;
    public PropRatio recast_prop_ratio;
    public RefineAddOn[] refine_addon;
    public RefineAddOn[] recast_refine_addon;
    public int inlay_num;
    public uint[] inlay_id;
    public UEIvtrEquipAdvance equip_advance;
    public UEIvtrEquipSoul equip_soul;

    public UEIvtrEquipDynaData()
    {
        DefaultInfo();
    }

    /// <summary>
    /// No enhancement, no refine lines or gems, full prop ratios, advance level 1.
    /// </summary>
    public void DefaultInfo()
    {
        enhance_level = 0;
        upgrade_level = 0;
        flags = 0;
        spec_addon_group = 0;
        recast_spec_addon_group = 0;
        recast_flags_complete = false;
        prop_ratio = new PropRatio();
        prop_ratio.dmg = prop_ratio.dmg_var = prop_ratio.attack = prop_ratio.def = prop_ratio.armor = prop_ratio.max_hp = 1.0f;
        recast_prop_ratio = null;
        refine_addon = new RefineAddOn[0];
        recast_refine_addon = new RefineAddOn[0];
        inlay_num = 0;
        inlay_id = new uint[0];
        equip_advance = new UEIvtrEquipAdvance();
        equip_advance.Level = 1;
        equip_soul = null;
    }

    /// <summary>
    /// Reads the fields in declaration order: the ints, the recast flag, the prop ratio, a flag
    /// and the recast ratio when there is one, each refine list as a count and its lines, the
    /// inlay count and gem ids, the advance, and a flag and the soul's tid and detail bytes when
    /// one is inlaid. False when the bytes are missing or short.
    /// </summary>
    public bool SetItemInfo(byte[] info)
    {
        if (info == null || info.Length == 0)
            return false;
        try
        {
            OctetsStream os = new OctetsStream(new Octets(info));
            enhance_level = os.unmarshal_int();
            upgrade_level = os.unmarshal_int();
            flags = os.unmarshal_int();
            spec_addon_group = os.unmarshal_int();
            recast_spec_addon_group = os.unmarshal_int();
            recast_flags_complete = os.unmarshal_boolean();
            prop_ratio = ReadRatio(os);
            recast_prop_ratio = os.unmarshal_boolean() ? ReadRatio(os) : null;
            refine_addon = ReadRefines(os);
            recast_refine_addon = ReadRefines(os);
            inlay_num = os.unmarshal_int();
            inlay_id = new uint[os.unmarshal_int()];
            for (int i = 0; i < inlay_id.Length; i++)
            {
                inlay_id[i] = os.unmarshal_uint();
            }
            equip_advance = new UEIvtrEquipAdvance();
            equip_advance.Read(os);
            equip_soul = null;
            if (os.unmarshal_boolean())
            {
                uint soulTid = os.unmarshal_uint();
                byte[] soulInfo = os.unmarshal_bytes();
                equip_soul = UEIvtrItem.CreateItem(soulTid, 0, 1, soulInfo) as UEIvtrEquipSoul;
            }
            return true;
        }
        catch (MarshalException)
        {
            return false;
        }
    }

    private static PropRatio ReadRatio(OctetsStream os)
    {
        PropRatio ratio = new PropRatio();
        ratio.dmg = os.unmarshal_float();
        ratio.dmg_var = os.unmarshal_float();
        ratio.attack = os.unmarshal_float();
        ratio.def = os.unmarshal_float();
        ratio.armor = os.unmarshal_float();
        ratio.max_hp = os.unmarshal_float();
        return ratio;
    }

    private static RefineAddOn[] ReadRefines(OctetsStream os)
    {
        RefineAddOn[] refines = new RefineAddOn[os.unmarshal_int()];
        for (int i = 0; i < refines.Length; i++)
        {
            refines[i] = new RefineAddOn();
            refines[i].id = os.unmarshal_int();
            refines[i].ratio = os.unmarshal_float();
        }
        return refines;
    }

    public UEIvtrEquipDynaData Clone()
    {
        UEIvtrEquipDynaData copy = (UEIvtrEquipDynaData)MemberwiseClone();
        copy.refine_addon = (RefineAddOn[])refine_addon.Clone();
        copy.recast_refine_addon = (RefineAddOn[])recast_refine_addon.Clone();
        copy.inlay_id = (uint[])inlay_id.Clone();
        copy.equip_advance = equip_advance == null ? null : equip_advance.Clone();
        return copy;
    }
}
