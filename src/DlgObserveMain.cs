/// <summary>
/// Another player's equipment, as the observing gathered it: his name and one cell a worn slot.
/// </summary>
public class DlgObserveMain : DlgPanel
{
    public UILabel _nameLabel;
    public DlgSimpleGridView EquipView;

    public override void OnShow()
    {
        base.OnShow();

        _nameLabel.text = UEObserveMan.Get().Name;
        EquipView.Init(OnEquipCellCreate, OnEquipCellSelect);
        EquipView.UpdateView(-1);
    }

    private void OnEquipCellCreate(DlgGridCell cell, int index)
    {
        UEIvtrItem item = index < UEObserveMan.Get()._ivtrItems.Length ? UEObserveMan.Get()._ivtrItems[index] : null;
        cell.GetComponent<DlgInventoryItem>().SetItem(index, item == null ? DlgInventoryItem.State.Empty : DlgInventoryItem.State.Occupied, item);
    }

    // The chosen equipment shows its hover as another player's.
    private void OnEquipCellSelect(DlgGridCell cell, int index)
    {
        UIUtility.ShowIvtrItemHover(cell.GetComponent<DlgInventoryItem>().IvtrItem, DlgEquipHover.From.Other, (EQUIPMENT_SLOT)index);
    }
}
