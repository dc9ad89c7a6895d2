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
}
