/// <summary>
/// The activity window: a tab an activity (the bounty tasks), each opening its own dialog and
/// closing the others', as the equipment window does.
/// </summary>
public class DlgActivityMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        bounty,
    }

    public const int TAB_COUNT = 1;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(TAB_COUNT, null, OnSelectTab);
        _gridViewTab.UpdateView(0);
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

        if (index == (int)ChildPanelEnum.bounty)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgBountyTask>(false);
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
