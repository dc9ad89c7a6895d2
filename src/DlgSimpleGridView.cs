/// <summary>
/// A grid whose cells are placed in its view.
/// </summary>
public class DlgSimpleGridView : DlgGridViewBase
{
    public void Init(DelegateCellEvent onCreate)
    {
        Init(onCreate, null);
    }

    public void Init(DelegateCellEvent onCreate, DelegateCellEvent onSelect)
    {
        SetCallbacks(onCreate, onSelect);
        UsePlacedCells(transform);
    }
}
