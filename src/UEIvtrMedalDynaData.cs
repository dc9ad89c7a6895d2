/*
 * Holds a medal's dynamic state: a reinforce level and six addon package IDs. They are read from a
 * BinaryReader in that order and duplicated through the copy constructor.
 */
using System.IO;
using BelraVex;

// 勋章动态数据
public class UEIvtrMedalDynaData
{
    public int reinforceLv;                // 强化等级
    public uint[] addon_props = new uint[6];    // 动态属性
    public UEIvtrMedalDynaData()
    {

    }

    public UEIvtrMedalDynaData(UEIvtrMedalDynaData dynaData)
    {
        if (dynaData == null)
        {
            return;
        }
        reinforceLv = dynaData.reinforceLv;
        for (int i = 0; i < addon_props.Length; i++)
        {
            // Copied element by element, so a clone never shares the array with its source.
            addon_props[i] = dynaData.addon_props[i];
        }
    }
    // 设置动态数据
    public bool SetItemInfo(BinaryReader info)
    {
        if (info == null)
        {
            return false;
        }
        // Read order must match the byte layout: the level first, then each ID as an int32 cast to
        // uint.
        reinforceLv = info.ReadInt32();

        for (int i = 0; i < addon_props.Length; i++)
        {
            addon_props[i] = (uint)info.ReadInt32();
        }
        return true;
    }

    // 克隆
    public UEIvtrMedalDynaData Clone()
    {
        return new UEIvtrMedalDynaData(this);
    }
}
