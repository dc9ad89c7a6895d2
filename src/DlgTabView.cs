/// <summary>
/// A row of tabs made from the first tab of its view: one a name, or count of them.
/// </summary>
public class DlgTabView : DlgGridView
{
    public void Init(string[] names, DelegateCellEvent onSelect)
    {
        int count = names != null ? names.Length : 0;
        SetCallbacks(delegate (DlgGridCell cell, int index)
        {
            DlgTabCell tab = cell as DlgTabCell;
            if (tab != null)
            {
                tab.Init(names[index]);
            }
        }, onSelect);
        MakeCells(transform, count);
    }
}
