/// <summary>
/// A row of tabs placed in its view.
/// </summary>
public class DlgSimpleTabView : DlgGridViewBase
{
    public void Init(DelegateCellEvent onSelect)
    {
        Init(null, onSelect);
    }

    public void Init(DelegateCellEvent onCreate, DelegateCellEvent onSelect)
    {
        SetCallbacks(onCreate, onSelect);
        UsePlacedCells(transform);
    }

    // Names each placed tab with the text of nameKey and the tab's number from 1.
    public void InitNames(string nameKey, DelegateCellEvent onSelect)
    {
        Init(delegate(DlgGridCell cell, int index)
        {
            DlgTabCell tab = cell as DlgTabCell;
            if (tab != null)
            {
                tab.Init(UEGlobal.GetString(nameKey + (index + 1)));
            }
        }, onSelect);
    }
}
