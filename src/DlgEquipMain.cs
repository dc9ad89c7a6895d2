/// <summary>
/// The equipment window: a tab a work (reinforce, gems, equipment souls, wings, horcruxes), each opening its
/// own dialog and closing the others', as the exchange window does.
/// </summary>
public class DlgEquipMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        reinfore,
        gem,
        equipSoul,
        wing,
        horcrux,
    }

    public const int TAB_COUNT = 5;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(TAB_COUNT, null, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    public void OpenChild(ChildPanelEnum child)
    {
        _gridViewTab.SelectCell((int)child, true);
    }

    public DlgGridCell GetTabCell(ChildPanelEnum child)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)child) : null;
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }

        if (index == (int)ChildPanelEnum.reinfore)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipStrengthen>(false);
        }
        else if (index == (int)ChildPanelEnum.gem)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemMain>(false);
        }
        else if (index == (int)ChildPanelEnum.equipSoul)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoul>(false);
        }
        else if (index == (int)ChildPanelEnum.wing)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgWingMain>(false);
        }
        else if (index == (int)ChildPanelEnum.horcrux)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgHorcruxMain>(false);
        }
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; mChildDlgs != null && i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
