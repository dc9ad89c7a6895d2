/// <summary>
/// The equipment window: a tab a work (reinforce, gems, equipment souls, wings, horcruxes), each opening its
/// own dialog and closing the others', as the exchange window does.
/// </summary>
public class DlgEquipMain : DlgTabMain
{
    public enum ChildPanelEnum
    {
        reinfore,
        gem,
        equipSoul,
        wing,
        horcrux,
    }

    protected override int TabCount { get { return 5; } }

    protected override string TabNameKey { get { return "EQUIP_TAB"; } }

    public void OpenChild(ChildPanelEnum child)
    {
        _gridViewTab.SelectCell((int)child, true);
    }

    public DlgGridCell GetTabCell(ChildPanelEnum child)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)child) : null;
    }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((ChildPanelEnum)index)
        {
            case ChildPanelEnum.reinfore:
                return UEGlobal.GetUIMan().OpenDialog<DlgEquipStrengthen>(false);
            case ChildPanelEnum.gem:
                return UEGlobal.GetUIMan().OpenDialog<DlgGemMain>(false);
            case ChildPanelEnum.equipSoul:
                return UEGlobal.GetUIMan().OpenDialog<DlgEquipSoul>(false);
            case ChildPanelEnum.wing:
                return UEGlobal.GetUIMan().OpenDialog<DlgWingMain>(false);
            case ChildPanelEnum.horcrux:
                return UEGlobal.GetUIMan().OpenDialog<DlgHorcruxMain>(false);
        }
        return null;
    }
}
