using UnityEngine;

/// <summary>
/// A scrolled list of count cells, made from the first cell under its grid and laid out by it one
/// _cellSize apart. The cell scrolled to is remembered.
/// </summary>
public class DlgScrollView : DlgGridViewBase
{
    public DlgGridBase _uiGridBase;
    public Vector2 _cellSize = new Vector2(100f, 100f);

    private int mScrollIndex = 0;

    private Transform CellParent
    {
        get { return _uiGridBase != null ? _uiGridBase.transform : transform; }
    }

    public void Init(int count, DelegateCellEvent onCreate)
    {
        Init(count, onCreate, null);
    }

    public void Init(int count, DelegateCellEvent onCreate, DelegateCellEvent onSelect)
    {
        SetCallbacks(onCreate, onSelect);
        MakeCells(CellParent, count);
        if (_uiGridBase != null)
        {
            _uiGridBase.cellWidth = _cellSize.x;
            _uiGridBase.cellHeight = _cellSize.y;
        }
    }

    public override void Reposition()
    {
        if (_uiGridBase != null)
        {
            _uiGridBase.Reposition();
        }
    }

    public void ScrollToCell(int index, bool immediately)
    {
        mScrollIndex = Mathf.Clamp(index, 0, Mathf.Max(0, mCellCount - 1));
    }

    public void SelectAndScrollToCell(int index)
    {
        SelectAndScrollToCell(index, true, false);
    }

    public void SelectAndScrollToCell(int index, bool notify, bool immediately)
    {
        SelectCell(index, notify);
        ScrollToCell(index, immediately);
    }

    // Where a cell added before the first (atFront) or after the last would stand, in world space.
    public Vector3 GetNextPos(bool atFront)
    {
        Transform parent = CellParent;
        Vector3 step = _uiGridBase != null && _uiGridBase.sorting == DlgGridBase.Sorting.Vertical
            ? new Vector3(0f, -_cellSize.y, 0f) : new Vector3(_cellSize.x, 0f, 0f);
        Vector3 local = atFront ? step * -1f : step * mCellCount;
        return parent.TransformPoint(local);
    }
}
