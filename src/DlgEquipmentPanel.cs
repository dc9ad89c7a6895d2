
/// <summary>
/// An equipment dialog: its EquipView shows what the host wears, one cell a slot, and selecting a
/// cell selects that equipment for the dialog to work on.
/// </summary>
public class DlgEquipmentPanel : DlgPanel
{
    /// <summary>
    /// The cell index is used as the equipment slot when a cell is filled, and again when it is
    /// selected.
    /// </summary>
    public DlgSimpleGridView EquipView;

    /// <summary>
    /// These selection fields are set together in OnEquipCellSelect before SelectItem runs, and
    /// mSelectSlot stays -1 until a cell has been selected.
    /// </summary>
    protected UEIvtrEquip mSelectItem;
    protected IVTR_TYPE mSelectIvtrType = IVTR_TYPE.IVTR_EQUIPMENT;
    protected int mSelectSlot = -1;

    public override void OnPostInit()
    {
        base.OnPostInit();

        if (EquipView != null)
        {
            // Without an EquipView no cell callbacks are wired, and OnShow skips its update as
            // well.
            EquipView.Init(OnEquipCellCreate, OnEquipCellSelect);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        if (EquipView != null)
        {
            EquipView.UpdateView(-1);
        }
    }

    /// <summary>
    /// This is a hook for subclasses and is empty here; it runs after the selection fields are set,
    /// so an override can read mSelectSlot and mSelectItem.
    /// </summary>
    public virtual void SelectItem()
    {
    }

    protected void SetItemCellInfo(DlgInventoryItem item, int slot)
    {
        if (item == null)
        {
            return;
        }

        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        UEIvtrItem equip = pack != null ? pack.GetItem(slot, false) : null;
        // A missing pack or an empty slot shows the cell as Empty with a null item.
        item.SetItem(slot, equip == null ? DlgInventoryItem.State.Empty : DlgInventoryItem.State.Occupied, equip);
    }

    private void OnEquipCellCreate(DlgGridCell cell, int index)
    {
        SetItemCellInfo(cell.GetComponent<DlgInventoryItem>(), index);
    }

    private void OnEquipCellSelect(DlgGridCell cell, int index)
    {
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
        mSelectIvtrType = IVTR_TYPE.IVTR_EQUIPMENT;
        mSelectSlot = index;
        // mSelectItem is null when the pack is missing, the slot is empty or its item is not a
        // UEIvtrEquip, yet mSelectSlot still takes the index.
        mSelectItem = pack != null ? pack.GetItem(index, false) as UEIvtrEquip : null;
        SelectItem();
    }
}
