/// <summary>
/// The charge window: a tab for the welfare, one for charging and one for the VIP, each opening its
/// own dialog and closing the others', as the exchange window does.
/// </summary>
public class DlgChargeMain : DlgPanel
{
    public enum ChargeTab
    {
        WELFARE,
        CHARGE,
        VIP,
    }

    public const int TAB_COUNT = 3;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        mChildDlgs = new DlgPanel[TAB_COUNT];
        string[] names = new string[TAB_COUNT];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("CHARGE_TAB" + (i + 1));
        }
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView(-1);
    }

    public DlgGridCell GetTabCell(ChargeTab tab)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)tab) : null;
    }

    // activity: the welfare activity the caller shows next; the tab opens whichever it is.
    public void ClickTab(ChargeTab tab, UEWelfareBase activity)
    {
        _gridViewTab.SelectCell((int)tab, true);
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

        if (index == (int)ChargeTab.WELFARE)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgWelfare>(false);
        }
        else if (index == (int)ChargeTab.CHARGE)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgCharge>(false);
        }
        else if (index == (int)ChargeTab.VIP)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgChargeVIP>(false);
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
