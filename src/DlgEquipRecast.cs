/*
 * Drives the equipment recast panel. The player selects an equipment, either through the panel's
 * own list or from a pack popup that only lists equipment with a recast config. The panel then
 * shows the item's base and add-on attributes, the materials and money a recast costs, and an
 * optional replacement material. Every path that changes the selection ends in SelectItem or
 * UpdateCenterInfo: a pack pick, a recast result for the selected slot, or a swap that touches it.
 * Those two methods toggle the center, tip and material nodes and rebuild the grids. The grids
 * fill cells through create callbacks that index into lists, so each list must be replaced before
 * its matching Init. RecastOnClick checks stock and money on the client before sending the recast
 * request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgEquipRecast : DlgEquipmentPanel
{
    /// <summary>
    /// Pairs a pack equipment with its real slot, so a pick in the popup maps back to the inventory
    /// position and not to the cell index.
    /// </summary>
    private struct BagEquipData
    {
        public UEIvtrEquip Equip;

        public int Slot;
    }

    public DlgButton PackBtn;

    public UILabel NoEquipTip;

    public DlgContainer CenterNode;

    public DlgContainer MaterialNode;

    public DlgContainer NoRecastTip;

    public DlgContainer PackNode;

    public DlgButton PackCloseBtn;

    public DlgGridView BasePropView;

    public DlgGridView AddonView;

    public DlgGridView MaterialView;

    public GameObject ReplaceMaterialNode;

    public DlgInventoryItem ReplaceMaterialItem;

    public UILabel ReplaceMaterialLabel;

    public DlgCheckBox ReplaceCheckBox;

    public DlgButton ReplaceMaterialHoverBtn;

    public DlgGridView PackView;

    public DlgButton RecastBtn;

    public UILabel MoneyLabel;

    private const int MAX_ATTRI_NUM = 3;

    /// <summary>
    /// Rebuilt each time the popup opens and kept in slot order; list index i is popup cell i.
    /// </summary>
    private List<DlgEquipRecast.BagEquipData> mBagEquips;

    /// <summary>
    /// Replaced by UpdateAttributeInfo and read by the create callbacks; the grid cell counts come
    /// from these lists.
    /// </summary>
    private List<string> mBasePropDesc;

    private List<string> mAddonDesc;

    public override void OnPostInit()
    {
        if (this.ReplaceMaterialHoverBtn != null)
        {
            this.ReplaceMaterialHoverBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.ReplaceHoverOnClick));
        }
        if (this.ReplaceCheckBox != null)
        {
            this.ReplaceCheckBox.SetOnCheckCallback(new DlgCheckBox.DelegateCheckBox(this.ReplaceCheckBoxOnCheck));
        }
        if (this.RecastBtn != null)
        {
            this.RecastBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.RecastOnClick));
        }
        if (this.PackBtn != null)
        {
            this.PackBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.PackBtnOnClick));
        }
        if (this.PackCloseBtn != null)
        {
            this.PackCloseBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.PackCloseBtnOnClick));
        }
        base.OnPostInit();
    }

    private void UpdateBagEuipInfo()
    {
        // A new list is built each time rather than cleared, so it always reflects the pack's
        // current contents.
        this.mBagEquips = new List<DlgEquipRecast.BagEquipData>();
        UEInventory hostPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        if (hostPack != null)
        {
            // Empty slots, non-equipment and equipment without a recast config are skipped, so
            // list index and slot differ. For example, recastable equipment in slots 0 and 3 gives
            // entries 0 and 1, with Slot values 0 and 3.
            for (int i = 0; i < hostPack.GetSize(); i++)
            {
                UEIvtrItem item = hostPack.GetItem(i, false);
                if (item is UEIvtrEquip)
                {
                    UEIvtrEquip uEIvtrEquip = item as UEIvtrEquip;
                    if (uEIvtrEquip != null && uEIvtrEquip.RecastConfig != null)
                    {
                        DlgEquipRecast.BagEquipData item2 = default(DlgEquipRecast.BagEquipData);
                        item2.Equip = uEIvtrEquip;
                        item2.Slot = i;
                        this.mBagEquips.Add(item2);
                    }
                }
            }
        }
        if (this.PackView != null)
        {
            this.PackView.Init(this.mBagEquips.Count, new DlgGridViewBase.DelegateCellEvent(this.BagViewCellCreate), new DlgGridViewBase.DelegateCellEvent(this.BagViewCellSelect));
            this.PackView.UpdateView(-1);
        }
    }

    private void BagViewCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem cellComponent = cell.GetCellComponent<DlgInventoryItem>(0);
        if (cellComponent != null)
        {
            cellComponent.SetItem(this.mBagEquips[index].Equip, -1);
        }
    }

    private void BagViewCellSelect(DlgGridCell cell, int index)
    {
        // A pack pick moves the selection to the equip pack using the stored real slot. It then
        // hides the popup before the shared SelectItem refresh.
        this.mSelectIvtrType = IVTR_TYPE.IVTR_EQUIP_PACK;
        this.mSelectSlot = this.mBagEquips[index].Slot;
        this.mSelectItem = this.mBagEquips[index].Equip;
        if (this.PackNode != null)
        {
            this.PackNode.Show(false);
        }
        this.SelectItem();
    }

    private void CreateAttribute(DlgGridCell cell, int index)
    {
    }

    public void RecastBack(IVTR_TYPE type, int slot)
    {
        // Only a result for the selected slot refreshes the panel. The item is read again from the
        // pack so the shown attributes match its current state.
        if (this.mSelectIvtrType == type && slot == this.mSelectSlot)
        {
            UEInventory hostPack = UEGlobal.GetHostPack(type);
            if (hostPack != null)
            {
                this.mSelectItem = (hostPack.GetItem(slot, false) as UEIvtrEquip);
            }
            this.UpdateCenterInfo(true);
        }
    }

    public override void SelectItem()
    {
        base.SelectItem();
        this.UpdateCenterInfo(true);
        // Each new selection starts with the replacement option off. The box is unticked, or, when
        // there is no box, the handler runs directly with false, so the material grid shows and
        // the replacement node is hidden.
        if (this.ReplaceCheckBox != null)
        {
            this.ReplaceCheckBox.SetChecked(false, true);
        }
        else
        {
            this.ReplaceCheckBoxOnCheck(false);
        }
    }

    /// <summary>
    /// With refreshData false only visibility changes and the grids keep their contents; closing
    /// the popup uses this.
    /// </summary>
    private void UpdateCenterInfo(bool refreshData)
    {
        if (this.PackNode != null)
        {
            this.PackNode.Show(false);
        }
        // An item with no recast config takes the same branch as no item at all. Only the tip
        // differs: EQUIP_UNDRESSED for nothing selected, EQUIP_RECAST_NOT for an item that can't
        // be recast.
        if (this.mSelectItem != null && this.mSelectItem.RecastConfig != null)
        {
            if (this.CenterNode != null)
            {
                this.CenterNode.Show(true);
            }
            if (this.NoEquipTip != null)
            {
                this.NoEquipTip.gameObject.SetActive(false);
            }
            if (this.MaterialNode != null)
            {
                this.MaterialNode.Show(true);
            }
            if (this.NoRecastTip != null)
            {
                this.NoRecastTip.Show(false);
            }
            if (refreshData)
            {
                this.UpdateAttributeInfo();
                this.UpdateMaterialInfo();
            }
        }
        else
        {
            if (this.CenterNode != null)
            {
                this.CenterNode.Show(false);
            }
            if (this.NoEquipTip != null)
            {
                this.NoEquipTip.gameObject.SetActive(true);
            }
            if (this.mSelectItem == null)
            {
                if (this.NoEquipTip != null)
                {
                    this.NoEquipTip.text = UEGlobal.GetString("EQUIP_UNDRESSED");
                }
            }
            else if (this.NoEquipTip != null)
            {
                this.NoEquipTip.text = UEGlobal.GetString("EQUIP_RECAST_NOT");
            }
        }
    }

    private void MaterialCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem cellComponent = cell.GetCellComponent<DlgInventoryItem>(0);
        if (cellComponent != null)
        {
            // index runs over RecastConfig.materials, because UpdateMaterialInfo sized the grid
            // with that array's length.
            cellComponent.SetItem(UEDataUtil.GetIvrtInfo(this.mSelectItem.RecastConfig.materials[index].itemId), -1);
        }
        UILabel cellComponent2 = cell.GetCellComponent<UILabel>(1);
        if (cellComponent2 != null)
        {
            cellComponent2.text = string.Format(UEGlobal.GetString("CONSUME"), this.mSelectItem.RecastConfig.materials[index].itemNum.ToString());
        }
        UILabel cellComponent3 = cell.GetCellComponent<UILabel>(2);
        if (cellComponent3 != null)
        {
            UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
            // The owned count is 0 when there is no pack set; it sits beside the CONSUME line so
            // the player can compare stock with cost.
            long num = (hostPackSet == null) ? 0L : hostPackSet.GetItemNum(this.mSelectItem.RecastConfig.materials[index].itemId, true);
            cellComponent3.text = num.ToString();
        }
    }

    private void MaterialCellSelect(DlgGridCell cell, int index)
    {
        if (this.mSelectItem != null && this.mSelectItem.RecastConfig != null)
        {
            // Opens the item hover for the material in the picked cell.
            UIUtility.ShowIvtrItemHover(this.mSelectItem.RecastConfig.materials[index].itemId, DlgEquipHover.From.Other);
        }
    }

    private void UpdateAttributeInfo()
    {
        if (this.mSelectItem != null)
        {
            // Base and add-on lines go to separate lists and grids here, while the confirm dialog
            // merges them into one.
            this.mBasePropDesc = this.mSelectItem.GetBasePropDesc(false);
            this.mAddonDesc = this.mSelectItem.GetAddonDesc(false, false);
            if (this.BasePropView != null)
            {
                this.BasePropView.Init(this.mBasePropDesc.Count, new DlgGridViewBase.DelegateCellEvent(this.BasePropCellCreate), null);
                this.BasePropView.UpdateView(-1);
            }
            if (this.AddonView != null)
            {
                this.AddonView.Init(this.mAddonDesc.Count, new DlgGridViewBase.DelegateCellEvent(this.mAddonCellCreate), null);
                this.AddonView.UpdateView(-1);
            }
        }
    }

    private void BasePropCellCreate(DlgGridCell cell, int index)
    {
        UILabel cellComponent = cell.GetCellComponent<UILabel>(0);
        if (cellComponent != null)
        {
            cellComponent.text = this.mBasePropDesc[index];
        }
    }

    private void mAddonCellCreate(DlgGridCell cell, int index)
    {
        UILabel cellComponent = cell.GetCellComponent<UILabel>(0);
        if (cellComponent != null)
        {
            cellComponent.text = this.mAddonDesc[index];
        }
    }

    public void UpdateMaterialInfo()
    {
        // Without a recast config nothing is rebuilt, so the material grid, money and replacement
        // widgets keep their previous contents.
        if (this.mSelectItem != null && this.mSelectItem.RecastConfig != null && this.MaterialView != null)
        {
            this.MaterialView.Init(this.mSelectItem.RecastConfig.materials.Length, new DlgGridViewBase.DelegateCellEvent(this.MaterialCellCreate), new DlgGridViewBase.DelegateCellEvent(this.MaterialCellSelect));
            this.MaterialView.UpdateView(-1);
            if (this.MoneyLabel != null)
            {
                // The same needMoney value is checked by RecastOnClick before the request is sent.
                this.MoneyLabel.text = this.mSelectItem.RecastConfig.needMoney.ToString();
            }
            if (this.ReplaceMaterialItem != null)
            {
                this.ReplaceMaterialItem.SetItem(this.mSelectItem.RecastConfig.replace_id);
            }
            if (this.ReplaceMaterialLabel != null)
            {
                // Uses the same CONSUME template as the material cells, filled with the
                // replacement count.
                this.ReplaceMaterialLabel.text = string.Format(UEGlobal.GetString("CONSUME"), this.mSelectItem.RecastConfig.replace_num);
            }
        }
    }

    private void RecastOnClick()
    {
        if (this.mSelectItem == null || this.mSelectItem.RecastConfig == null)
        {
            return;
        }
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        long itemNum = 0L;
        bool useLight = false;
        // The box chooses one of two cost paths: the replacement item alone, or every listed
        // material. useLight tells the request which path was chosen.
        if (this.ReplaceCheckBox != null && this.ReplaceCheckBox.IsChecked())
        {
            useLight = true;
            itemNum = ((hostPackSet == null) ? 0L : hostPackSet.GetItemNum(this.mSelectItem.RecastConfig.replace_id, true));
            // Example: with replace_num 5 and 3 owned, 3 < 5, so a notice naming the item is shown
            // and nothing is sent.
            if (itemNum < (long)((ulong)this.mSelectItem.RecastConfig.replace_num))
            {
                string nameByID = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, this.mSelectItem.RecastConfig.replace_id);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_UPGRADE_NOENOUGH_ITEM"), nameByID), DlgTipMan.MessageType.ERROR, false);
                return;
            }
        }
        else
        {
            useLight = false;
            // The first material that falls short stops the loop with its notice. Example: needs
            // of 2 and 4 with 2 and 1 owned pass the first and fail the second.
            for (int i = 0; i < this.mSelectItem.RecastConfig.materials.Length; i++)
            {
                itemNum = ((hostPackSet == null) ? 0L : hostPackSet.GetItemNum(this.mSelectItem.RecastConfig.materials[i].itemId, true));
                if (itemNum < (long)((ulong)this.mSelectItem.RecastConfig.materials[i].itemNum))
                {
                    string nameByID2 = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, this.mSelectItem.RecastConfig.materials[i].itemId);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_UPGRADE_NOENOUGH_ITEM"), nameByID2), DlgTipMan.MessageType.ERROR, false);
                    return;
                }
            }
        }
        // Money is checked only after the item checks pass; on failure this method returns without
        // showing its own notice.
        if (!UEGlobal.GetHostTreasure().CheckMoney(this.mSelectItem.RecastConfig.needMoney, true))
        {
            return;
        }
        // Sends the selected pack type, slot, the item's Tid and the chosen cost path.
        UEC2SCmd.RecastEquip(this.mSelectIvtrType, this.mSelectSlot, this.mSelectItem.Tid, useLight);
    }

    /// <summary>
    /// Opening the popup hides the tip and material nodes but leaves CenterNode untouched, and
    /// rebuilds the pack list every time.
    /// </summary>
    private void PackBtnOnClick()
    {
        if (this.PackNode != null)
        {
            this.PackNode.Show(true);
        }
        if (this.NoEquipTip != null)
        {
            this.NoEquipTip.gameObject.SetActive(false);
        }
        if (this.MaterialNode != null)
        {
            this.MaterialNode.Show(false);
        }
        if (this.NoRecastTip != null)
        {
            this.NoRecastTip.Show(false);
        }
        this.UpdateBagEuipInfo();
    }

    private void PackCloseBtnOnClick()
    {
        // Restores the layout for the unchanged selection without rebuilding the grids.
        this.UpdateCenterInfo(false);
    }

    public void PackItemSwap(IVTR_TYPE ivtrType1, int slot1, IVTR_TYPE ivtrType2, int slot2)
    {
        // Either side of the swap may be the selected slot. The item is read again from that slot,
        // so the panel follows whatever now sits there, even if the slot is empty.
        if ((ivtrType1 == this.mSelectIvtrType && slot1 == this.mSelectSlot) || (ivtrType2 == this.mSelectIvtrType && slot2 == this.mSelectSlot))
        {
            UEInventory hostPack = UEGlobal.GetHostPack(this.mSelectIvtrType);
            if (hostPack != null)
            {
                this.mSelectItem = (hostPack.GetItem(this.mSelectSlot, false) as UEIvtrEquip);
                this.SelectItem();
            }
        }
        int slot3 = 0;
        bool flag = false;
        // When both sides are equipment slots, slot2 overwrites slot1, so only slot2's cell is
        // redrawn.
        if (ivtrType1 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            slot3 = slot1;
            flag = true;
        }
        if (ivtrType2 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            slot3 = slot2;
            flag = true;
        }
        if (flag && this.EquipView != null)
        {
            DlgGridCell cell = this.EquipView.GetCell(slot3);
            if (cell != null)
            {
                DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
                // Redraws the equipment-list cell for the changed equipment slot.
                this.SetItemCellInfo(component, slot3);
            }
        }
    }

    private void ReplaceCheckBoxOnCheck(bool ischecked)
    {
        if (this.ReplaceMaterialNode != null)
        {
            // The replacement node and the material grid are never shown together: ticked shows
            // the replacement, unticked shows the materials.
            this.ReplaceMaterialNode.SetActive(ischecked);
        }
        if (this.MaterialView != null)
        {
            this.MaterialView.Show(!ischecked);
        }
    }

    private void ReplaceHoverOnClick()
    {
        if (this.mSelectItem != null && this.mSelectItem.RecastConfig != null)
        {
            UIUtility.ShowIvtrItemHover(this.mSelectItem.RecastConfig.replace_id, DlgEquipHover.From.Other);
        }
    }
}
