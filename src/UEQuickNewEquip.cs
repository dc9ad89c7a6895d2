/*
 * Prompt to wear a better equipment piece from the equip pack. SetData takes the pack slot; the
 * item found there becomes the prompt's equip, and its Tid becomes the ID. Below player level 30
 * the base counter runs, so the item is equipped automatically when the counter fills.
 */
using UnityEngine;

public class UEQuickNewEquip : UEQuickActionBase
{
    private UEIvtrEquip mEquip;
    private int mSlot;
    public UEQuickNewEquip(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.NEW_EQUIP, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        mSlot = (int)data;
        // A negative slot leaves mEquip null, so CanShow is false and the manager refuses the
        // action.
        if (mSlot >= 0)
        {
            mEquip = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, mSlot) as UEIvtrEquip;
        }
    }

    public override bool CanShow()
    {
        if (mEquip == null)
        {
            return false;
        }
        // Drops the prompt once the slot no longer holds the same item.
        UEIvtrItem item = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, mSlot);
        if (item != mEquip)
        {
            return false;
        }

        return UIUtility.IsEquipBetter(mEquip);
    }

    public override void DoAction()
    {
        // 使用装备
        int slot = (int)mEquip.GetEquipSlot();
        // Moves the item from its pack slot into the equip slot it reports.
        mEquip.Use(IVTR_TYPE.IVTR_EQUIP_PACK, mSlot, slot);
    }

    public override void SetContent(GameObject obj)
    {
        if (obj != null)
        {
            DlgInventoryItem item = obj.GetComponent<DlgInventoryItem>();
            if (item != null)
            {
                item.SetItem(mEquip, -1);
            }
        }
    }

    public override uint GetID()
    {
        if (mEquip != null)
        {
            return mEquip.Tid;
        }
        return base.GetID();
    }

    public override bool UseCounter()
    {
        if (UEGlobal.GetHostPlayerLevel() < 30)
        {
            return true;
        }
        return false;
    }
}
