/// <summary>
/// The charge window: a tab for the welfare, one for charging and one for the VIP, each opening its
/// own dialog and closing the others', as the exchange window does.
/// </summary>
public class DlgChargeMain : DlgTabMain
{
    public enum ChargeTab
    {
        WELFARE,
        CHARGE,
        VIP,
    }

    protected override int TabCount { get { return 3; } }

    protected override string TabNameKey { get { return "CHARGE_TAB"; } }

    protected override int FirstTab { get { return -1; } }

    public DlgGridCell GetTabCell(ChargeTab tab)
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)tab) : null;
    }

    // activity: the welfare activity the caller shows next; the tab opens whichever it is.
    public void ClickTab(ChargeTab tab, UEWelfareBase activity)
    {
        _gridViewTab.SelectCell((int)tab, true);
    }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((ChargeTab)index)
        {
            case ChargeTab.WELFARE:
                return UEGlobal.GetUIMan().OpenDialog<DlgWelfare>(false);
            case ChargeTab.CHARGE:
                return UEGlobal.GetUIMan().OpenDialog<DlgCharge>(false);
            case ChargeTab.VIP:
                return UEGlobal.GetUIMan().OpenDialog<DlgChargeVIP>(false);
        }
        return null;
    }
}
