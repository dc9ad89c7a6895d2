/// <summary>
/// The welfare window: its tabs (sign-in, ...), placed in its view, and the activity chosen to show.
/// </summary>
public class DlgWelfare : DlgPanel
{
    public const int SIGN_IN_TAB = 0;

    public DlgSimpleTabView _gridViewTab;

    private int mActivityID = 0;

    public override void OnPostInit()
    {
        base.OnPostInit();

        _gridViewTab.Init(null, null);
        _gridViewTab.UpdateView(SIGN_IN_TAB);
    }

    public DlgGridCell GetSignInTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell(SIGN_IN_TAB) : null;
    }

    public void SelectActivity(int activityID)
    {
        mActivityID = activityID;
    }
}
