using System.Collections.Generic;
using LANRAREL.Common;

/// <summary>
/// How far a piece of equipment has advanced: its level, the stars of the level and the train
/// config of the level that scales its reinforce and refine props.
/// </summary>
public class UEIvtrEquipAdvance
{
    private UEIvtrEquip mEquip;

    public int Level;
    public uint TrainConfigID;
    public int OpenNum;
    public EquipAdvanceProp[] Stars = new EquipAdvanceProp[0];

    public void BindIvtrEquip(UEIvtrEquip equip)
    {
        mEquip = equip;
    }

    public bool CanEquipAdvance()
    {
        return mEquip != null && mEquip.AdvanceMaxLevel > 0;
    }

    /// <summary>
    /// Advance levels start at 1; above it the equipment counts as advanced.
    /// </summary>
    public bool IsEquipAdvanced()
    {
        return Level > 1;
    }

    public int GetCurrentEquipAdvanceLevel()
    {
        return Level;
    }

    public EquipAdvanceProp[] GetCurrentEquipAdvanceStarsInfo()
    {
        return Stars;
    }

    public int GetCurrentEquipPropOpenNum()
    {
        return OpenNum;
    }

    public EQUIP_TRAIN_CONFIG GetCurEquipAdvanceLevelStarConfig()
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null || TrainConfigID == 0)
            return null;
        DATA_TYPE type;
        return dataMan.GetData(TrainConfigID, ID_SPACE.ID_SPACE_CONFIG, out type) as EQUIP_TRAIN_CONFIG;
    }

    public float GetCurrentEquipReinforceRatio()
    {
        EQUIP_TRAIN_CONFIG conf = GetCurEquipAdvanceLevelStarConfig();
        return conf == null ? 0 : conf.reinforce_prop_add;
    }

    public float GetEquipMergeStrengthenFactor()
    {
        EQUIP_TRAIN_CONFIG conf = GetCurEquipAdvanceLevelStarConfig();
        return conf == null ? 0 : conf.refine_prop_add;
    }

    /// <summary>
    /// The fight power of the open stars: their ratios in hundredths.
    /// </summary>
    public int GetEquipAdvancePower()
    {
        float power = 0;
        for (int i = 0; i < Stars.Length && i < OpenNum; i++)
        {
            power += (Stars[i].ratio_pervious + Stars[i].ratio_present) * 100;
        }
        return (int)power;
    }

    public void Read(OctetsStream os)
    {
        Level = os.unmarshal_int();
        TrainConfigID = os.unmarshal_uint();
        OpenNum = os.unmarshal_int();
        int count = os.unmarshal_int();
        List<EquipAdvanceProp> stars = new List<EquipAdvanceProp>();
        for (int i = 0; i < count; i++)
        {
            EquipAdvanceProp star = new EquipAdvanceProp();
            star.RefineId = os.unmarshal_int();
            star.ratio_pervious = os.unmarshal_float();
            star.ratio_present = os.unmarshal_float();
            stars.Add(star);
        }
        Stars = stars.ToArray();
    }

    public UEIvtrEquipAdvance Clone()
    {
        UEIvtrEquipAdvance copy = (UEIvtrEquipAdvance)MemberwiseClone();
        copy.Stars = (EquipAdvanceProp[])Stars.Clone();
        return copy;
    }
}
