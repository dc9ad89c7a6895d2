/// <summary>
/// The horcrux window: a tab for the horcruxes and one for their lattices, each opening its dialog
/// and closing the other's. curHorcIndex keeps the horcrux that the lattice showed last.
/// </summary>
public class DlgHorcruxMain : DlgPanel
{
    public const int HORCRUX_TAB = 0;
    public const int LATTICE_TAB = 1;

    public DlgSimpleTabView _gridViewTab;
    public int curHorcIndex;

    private DlgPanel mChild;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.InitNames("HORCRUX_TAB", OnSelectTab);
        _gridViewTab.UpdateView(HORCRUX_TAB);
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        if (mChild != null)
        {
            mChild.Close();
        }
        if (index == LATTICE_TAB)
        {
            DlgHorcruxLattice lattice = UEGlobal.GetUIMan().OpenDialog<DlgHorcruxLattice>(false);
            lattice.InitDisPlayDataAndPanel();
            mChild = lattice;
        }
        else
        {
            mChild = UEGlobal.GetUIMan().OpenDialog<DlgHorcrux>(false);
        }
    }

    public override void Close()
    {
        if (mChild != null)
        {
            mChild.Close();
        }
        base.Close();
    }
}
