/// <summary>
/// The welfare window: its tabs (sign-in, lucky draw, buy-back), placed in its view, each opening
/// its own dialog and closing the other's; and the activity chosen to show.
/// </summary>
public class DlgWelfare : DlgPanel
{
    /// <summary>
    /// Tab indices follow the cell order of _gridViewTab; UpdateView, GetCell, SelectCell and
    /// OnSelectTab all take these values.
    /// </summary>
    public const int SIGN_IN_TAB = 0;
    public const int LOTTERY_TAB = 1;
    public const int BUY_BACK_TAB = 2;

    public DlgSimpleTabView _gridViewTab;

    private int mActivityID = 0;
    /// <summary>
    /// The dialog opened by the current tab; OnSelectTab and Close close it before dropping the
    /// reference.
    /// </summary>
    private DlgPanel mChildDlg;

    public override void OnPostInit()
    {
        base.OnPostInit();

        // The tab names come from the WELFARE_TAB strings, and each selection calls OnSelectTab;
        // the sign-in tab is then put on view first.
        _gridViewTab.InitNames("WELFARE_TAB", OnSelectTab);
        _gridViewTab.UpdateView(SIGN_IN_TAB);
    }

    public DlgGridCell GetSignInTab()
    {
        // Null when no tab view is bound.
        return _gridViewTab != null ? _gridViewTab.GetCell(SIGN_IN_TAB) : null;
    }

    public void SelectActivity(int activityID)
    {
        mActivityID = activityID;
        // Only the buy-back id moves the tab; any other id is just stored.
        if (activityID == UEWelfareMan.BUY_BACK_ID)
        {
            _gridViewTab.SelectCell(BUY_BACK_TAB, true);
        }
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        // Closing the previous child first keeps at most one tab dialog open; an index other than
        // the three leaves none open.
        if (mChildDlg != null)
        {
            mChildDlg.Close();
            mChildDlg = null;
        }
        if (index == SIGN_IN_TAB)
        {
            mChildDlg = UEGlobal.GetUIMan().OpenDialog<DlgWelfareSignIn>(false);
        }
        else if (index == LOTTERY_TAB)
        {
            mChildDlg = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false);
        }
        else if (index == BUY_BACK_TAB)
        {
            mChildDlg = UEGlobal.GetUIMan().OpenDialog<DlgWelfareBuyBack>(false);
        }
    }

    public override void Close()
    {
        // The tab's dialog is separate from this window, so it is closed here too, or it would
        // stay open afterwards.
        base.Close();
        if (mChildDlg != null)
        {
            mChildDlg.Close();
            mChildDlg = null;
        }
    }
}
