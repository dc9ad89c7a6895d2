/*
 * Models one attribute bonus on an item. It holds either an integer or a fractional value, plus a
 * fight-power figure and optional links to one of two config records. Add and Multiply combine or
 * scale bonuses; for types 57 and 64 they leave intValue and floatValue alone but still change
 * basePower. GetDesc picks its text in this order: config description text, then the desc field,
 * then a format string built from the type name and the value. Clone makes a new instance whose
 * config and equip references point at the same objects as the source.
 */
using System;
using System.Text;

public class AddonProp
{
    public AddonProp()
    {
    }

    public void Add(AddonProp other)
    {
        // Bonuses of different value kinds are not combined, and the call returns with this one
        // unchanged.
        if (isInt != other.isInt)
        {
            return;
        }

       
        // For types 57 and 64 only basePower is summed. For every other type both value fields are
        // summed too, e.g. intValue 10 plus 5 gives 15.
        if (type != 57 && type != 64)
        {
            this.intValue += other.intValue;
            this.floatValue += other.floatValue;
        }
        this.basePower += other.basePower;
    }

    public void Multiply(float ratio)
    {
        if (type != 57 && type != 64)
        {
            // The product is converted back to int through UEMathUtil.FloatToInt; e.g. intValue 10
            // with ratio 1.5 gives a product of 15.
            this.intValue = BelraVex.UEMathUtil.FloatToInt(this.intValue * ratio, 0);
            this.floatValue *= ratio;
        }
        this.basePower = BelraVex.UEMathUtil.FloatToInt(this.basePower * ratio, 0);
    }

    public void Multiply(int ratio)
    {
        if (type != 57 && type != 64)
        {
            // Integer scaling, e.g. ratio 3 turns intValue 10 into 30 and floatValue 0.05 into
            // 0.15.
            this.intValue = this.intValue * ratio;
            this.floatValue = this.floatValue * ratio;
        }
        this.basePower *= ratio;
    }

    string GetSpecialDesc()
    {
        // A lookup needs a positive desc_text ID and an available DataMan. The refine config wins
        // over the package config, and null means there is no special text.
        if(refineAddonConf!=null&&refineAddonConf.desc_text>0&& UEGlobal.GetDataMan()!=null)
        {
            return UEGlobal.GetDataMan().GetTextByID(refineAddonConf.desc_text);
        }
        if(addonPackageConf!=null&&addonPackageConf.desc_text>0 && UEGlobal.GetDataMan() != null)
        {
            return UEGlobal.GetDataMan().GetTextByID(addonPackageConf.desc_text);
        }
        if(!String.IsNullOrEmpty(desc))
        {
            return desc;
        }
        return null;
    }

    // 获得描述文本
    public string GetDesc()
    {
        string specialDesc = GetSpecialDesc();
        if(!String.IsNullOrEmpty(specialDesc) )
        {
            return specialDesc;
        }

        // Master or resist types are shown through GetMasterOrResistFloat of intValue with the
        // float format, even when isInt is set.
        if (UEGlobal.IsMasterOrResist((int)type))
        {
            return string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_FLOAT"), GetPropTypeDesc(),
                UEGlobal.GetMasterOrResistFloat(intValue));
        }
        if (isInt)
        {
            return string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_INT"), GetPropTypeDesc(), intValue);
        }
        else
        {
            // Fractions are shown as percentages with at most two decimals, e.g. 0.125 becomes
            // 12.5.
            return string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_FLOAT"), GetPropTypeDesc(), (floatValue * 100.0f).ToString("0.##"));
        }
    }

    // 获得浮点类性值或者整型值文本
    public string GetValueToString()
    {
     

        // Uses the same branch order as GetDesc but returns only the value, adding a percent sign
        // for master or resist values and for fractional values.
        if (UEGlobal.IsMasterOrResist((int)type))
        {
            float val = UEGlobal.GetMasterOrResistFloat(intValue);
            return val.ToString() + "%"; ;
        }
        if (isInt)
        {
            return intValue.ToString();
        }
        return (floatValue * 100.0f).ToString("0.##") + "%";
    }

    public string GetPropTypeDesc()
    {
        return UEPropUtil.GetPropTypeDesc(type);
    }

    public int GetPower()
    {
        return UEPropUtil.GetAddonPropFightPower(this);
    }

    public AddonProp Clone()
    {
        AddonProp prop = new AddonProp();
        prop.refineAddonConf = this.refineAddonConf;
        prop.addonPackageConf = this.addonPackageConf;
        prop.equip = this.equip;
        prop.type = this.type;
        prop.isInt = this.isInt;
        prop.intValue = this.intValue;
        prop.floatValue = this.floatValue;
        prop.ratio = this.ratio;
        prop.basePower = this.basePower;

        return prop;

    }


    #region 成员变量
    /// <summary>
    /// 附加第配置表1(附加类型) 这两个配置表是互斥的，不可能同时存在附加属性表里面也不可能同时存在 
    /// </summary>
    public REFINE_ADDON_CONFIG refineAddonConf;
    /// <summary>
    ///  附加第配置表2(本来应该是属性类型，不过和 REFINE_ADDON_CONFIG refineAddonConf 类型一样就合并了)
    ///  这两个配置表是互斥的，不可能同时存在附加属性表里面也不可能同时存在
    /// </summary>
    public ADDON_PACKAGE_CONFIG addonPackageConf;
    public UEIvtrEquip equip;
    public uint type;// 类型   APPROP_BASE 另外两个表的属性值不会使用 APPROP_BASE这个值
    public bool isInt; // 数据类型是否是整型
    public int intValue;
    public float floatValue;
    public string desc;
    public float ratio; // 加成属性配置
    /// <summary>
    /// Fight-power share; unlike the value fields it is summed and scaled for every type.
    /// </summary>
    public int basePower;
    #endregion
}
