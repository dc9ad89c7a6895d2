/// <summary>
/// Another player's equipment, as the observing gathered it: his name, level and fight value, one
/// cell a worn slot, and his props beside the host's.
/// </summary>
public class DlgObserveMain : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _fightValueLabel;
    public DlgButton _propButton;
    public DlgSimpleGridView EquipView;

    public override void OnInit()
    {
        base.OnInit();
        _propButton.SetOnClickCallback(PropButtonOnClick);
    }

    // The props window compares his props with the host's.
    private void PropButtonOnClick()
    {
        OpenProps(DlgPlayerProp.PropDisplayMode.ElsePlayerCompare);
    }

    // The props window in a mode; shown again, its grids are drawn in it.
    public static void OpenProps(DlgPlayerProp.PropDisplayMode mode)
    {
        DlgPlayerProp prop = UEGlobal.GetUIMan().OpenDialog<DlgPlayerProp>(false);
        prop.SetDisplayMode(mode);
        prop.Show(false);
        prop.Show(true);
    }

    public override void OnShow()
    {
        base.OnShow();

        _nameLabel.text = UEObserveMan.Get().Name;
        _levelLabel.text = UEObserveMan.Get().Level.ToString();
        _fightValueLabel.text = UEObserveMan.Get().FightValue.ToString();
        EquipView.Init(OnEquipCellCreate, OnEquipCellSelect);
        EquipView.UpdateView(-1);
    }

    private void OnEquipCellCreate(DlgGridCell cell, int index)
    {
        UEIvtrItem item = index < UEObserveMan.Get()._ivtrItems.Length ? UEObserveMan.Get()._ivtrItems[index] : null;
        cell.GetComponent<DlgInventoryItem>().SetItem(index, item == null ? DlgInventoryItem.State.Empty : DlgInventoryItem.State.Occupied, item);
    }

    // Closed, the next look gathers its parts anew.
    public override void OnClose()
    {
        base.OnClose();
        UEObserveMan.Get().Begin();
    }

    // The chosen equipment shows its hover as another player's.
    private void OnEquipCellSelect(DlgGridCell cell, int index)
    {
        UIUtility.ShowIvtrItemHover(cell.GetComponent<DlgInventoryItem>().IvtrItem, DlgEquipHover.From.Other, (EQUIPMENT_SLOT)index);
    }
}
