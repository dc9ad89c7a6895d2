/// <summary>
/// A window of tabs, each opening its own dialog and closing the others', as the exchange window
/// does: a window gives its tab count, the key of its tabs' names and the dialog a tab opens.
/// </summary>
public abstract class DlgTabMain : DlgPanel
{
    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;

    protected abstract int TabCount { get; }

    // A tab's name is this key with the tab's number after it; with none, the view's own names stay.
    protected virtual string TabNameKey { get { return null; } }

    // The tab selected when the window opens; -1 selects none.
    protected virtual int FirstTab { get { return 0; } }

    protected abstract DlgPanel OpenTab(int index);

    public override void OnPostInit()
    {
        base.OnPostInit();

        mChildDlgs = new DlgPanel[TabCount];
        if (TabNameKey == null)
        {
            _gridViewTab.Init(TabCount, null, OnSelectTab);
        }
        else
        {
            string[] names = new string[TabCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = UEGlobal.GetString(TabNameKey + (i + 1));
            }
            _gridViewTab.Init(names, OnSelectTab);
        }
        _gridViewTab.UpdateView(FirstTab);
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        for (int i = 0; i < TabCount; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        mChildDlgs[index] = OpenTab(index);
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
