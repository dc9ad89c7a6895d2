
/// <summary>
/// A grid of count cells made from the first cell of its view.
/// </summary>
public class DlgGridView : DlgGridViewBase
{
    public void Init(int count, DelegateCellEvent onCreate)
    {
        Init(count, onCreate, null);
    }

    public void Init(int count, DelegateCellEvent onCreate, DelegateCellEvent onSelect)
    {
        SetCallbacks(onCreate, onSelect);
        MakeCells(transform, count);
    }

    public override void Reposition()
    {
        DlgGridBase grid = GetComponent<DlgGridBase>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }
}
