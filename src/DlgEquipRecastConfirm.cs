/*
 * Dialog that lists a recast equipment's attributes in two grids and sends the player's answer for
 * that item. SetRecastItem must be called first: it reads the item from the given pack slot and
 * fills both grids, each merging base and add-on lines into one list. Both buttons send the same
 * confirm request for the stored slot and item; only the final flag differs.
 */
using System;
using System.Collections.Generic;

public class DlgEquipRecastConfirm : DlgPanel
{
    public DlgButton CancelBtn;

    public DlgButton ConfirmBtn;

    public DlgGridView OldAttriView;

    public DlgGridView NewAttriView;

    private UEIvtrEquip mItem;

    private IVTR_TYPE mType;

    private int mSlot;

    private List<string> mOldAttriDesc;

    private List<string> mNewAttriDesc;

    public override void OnPostInit()
    {
        base.OnPostInit();
        if (this.CancelBtn != null)
        {
            this.CancelBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.CancelBtnOnClick));
        }
        if (this.ConfirmBtn != null)
        {
            this.ConfirmBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.ConfirmBtnOnClick));
        }
    }

    public void SetRecastItem(IVTR_TYPE type, int slot)
    {
        this.mType = type;
        this.mSlot = slot;
        UEInventory hostPack = UEGlobal.GetHostPack(type);
        if (hostPack != null)
        {
            // A slot without equipment makes mItem null, so neither grid is rebuilt and both
            // buttons do nothing.
            this.mItem = (hostPack.GetItem(slot, false) as UEIvtrEquip);
        }
        if (this.mItem != null)
        {
            this.mOldAttriDesc = this.mItem.GetBasePropDesc(false);
            List<string> addonDesc = this.mItem.GetAddonDesc(false, false);
            // Add-on lines follow the base lines in one list, so the Init count is the combined
            // length.
            this.mOldAttriDesc.AddRange(addonDesc);
            if (this.OldAttriView != null)
            {
                this.OldAttriView.Init(this.mOldAttriDesc.Count, new DlgGridViewBase.DelegateCellEvent(this.OldCellCrate), null);
                this.OldAttriView.UpdateView(-1);
            }
            this.mNewAttriDesc = this.mItem.GetBasePropDesc(true);
            // The new grid asks for descriptions with both flags set, while the old grid passed
            // false.
            addonDesc = this.mItem.GetAddonDesc(true, true);
            this.mNewAttriDesc.AddRange(addonDesc);
            if (this.NewAttriView != null)
            {
                this.NewAttriView.Init(this.mNewAttriDesc.Count, new DlgGridViewBase.DelegateCellEvent(this.NewCellCrate), null);
                this.NewAttriView.UpdateView(-1);
            }
        }
    }

    private void OldCellCrate(DlgGridCell cell, int index)
    {
        UILabel cellComponent = cell.GetCellComponent<UILabel>(0);
        if (cellComponent != null)
        {
            cellComponent.text = this.mOldAttriDesc[index];
        }
    }

    private void NewCellCrate(DlgGridCell cell, int index)
    {
        UILabel cellComponent = cell.GetCellComponent<UILabel>(0);
        if (cellComponent != null)
        {
            cellComponent.text = this.mNewAttriDesc[index];
        }
    }

    private void CancelBtnOnClick()
    {
        if (this.mItem != null)
        {
            // Cancel still sends the confirm request, with false, so the answer is reported either
            // way; this handler does not close the dialog itself.
            UEC2SCmd.ConfirmRecastEquip(this.mType, this.mSlot, this.mItem.Tid, false);
        }
    }

    private void ConfirmBtnOnClick()
    {
        if (this.mItem != null)
        {
            UEC2SCmd.ConfirmRecastEquip(this.mType, this.mSlot, this.mItem.Tid, true);
        }
    }
}
