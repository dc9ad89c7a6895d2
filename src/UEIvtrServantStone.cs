/*
 * Servant stone item that loads its essence config by tid, fills its name and common data from it,
 * and exposes the level icon path ID.
 */
using System;

/**
 * @类名: UEIvtrServantStone
 * @描述: 仙侣精魄
 */
public class UEIvtrServantStone : UEIvtrItem
{
    public SERVANT_STONE_ESSENCE DBEssence { get; set; }               // 道具基础属性

    public UEIvtrServantStone( uint tid, uint expire ) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_SERVANTSTONE;
        // Without a game or DataMan the item keeps default fields and a null essence.
        DataMan dataMan = UEGlobal.GetGame() == null ? null : UEGlobal.GetDataMan();
        if (dataMan == null) return;

        DATA_TYPE dataType = DATA_TYPE.DT_INVALID;
        DBEssence = dataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dataType) as SERVANT_STONE_ESSENCE;
        if(DBEssence == null) return;
        InitItemCommonData(DBEssence.item_prop);
        Name = DBEssence.name;
    }

    // 获取道具等阶图标路径id
    public override UInt32 GetLevelPathId()
    {
        // Returns 0 when no essence was loaded.
        return DBEssence?.level_icon??0;
    }
}
