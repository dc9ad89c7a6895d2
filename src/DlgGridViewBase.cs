using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What grid, scroll and tab views share: a list of cells, filled by the create callback on each
/// UpdateView, of which one may be selected (-1: none). A click on a cell selects it and calls the
/// select callback, unless NotSelectIfIndexSame is set and the cell is already the selected one.
/// </summary>
public class DlgGridViewBase : DlgObject
{
    public delegate void DelegateCellEvent(DlgGridCell cell, int index);

    public int CurSelectlIndex = -1;
    public bool NotSelectIfIndexSame = false;

    protected List<DlgGridCell> mCells = new List<DlgGridCell>();
    protected int mCellCount = 0;
    protected DelegateCellEvent mOnCreateCell;
    protected DelegateCellEvent mOnSelectCell;

    public DlgGridCell GetCell(int index)
    {
        if (index < 0 || index >= mCellCount || index >= mCells.Count)
        {
            return null;
        }
        return mCells[index];
    }

    public int GetCellCount()
    {
        return mCellCount;
    }

    public List<DlgGridCell> GetCellList()
    {
        return mCells.GetRange(0, Mathf.Min(mCellCount, mCells.Count));
    }

    public DlgGridCell GetSelectedCell()
    {
        return GetCell(CurSelectlIndex);
    }

    public virtual void UpdateView()
    {
        for (int i = 0; i < mCells.Count; i++)
        {
            DlgGridCell cell = mCells[i];
            if (cell == null)
            {
                continue;
            }

            bool used = i < mCellCount;
            cell.gameObject.SetActive(used);
            if (used)
            {
                cell.SetOwner(this, i);
                InitCell(cell, i);
                if (mOnCreateCell != null)
                {
                    mOnCreateCell(cell, i);
                }
                cell.OnSelected(i == CurSelectlIndex);
            }
        }

        Reposition();
    }

    // -1 keeps the selected cell and tells it again.
    public void UpdateView(int selectIndex)
    {
        UpdateView();
        SelectCell(selectIndex == -1 ? CurSelectlIndex : selectIndex, true);
    }

    public void SelectCell(int index)
    {
        SelectCell(index, true);
    }

    // notify: the select callback is told of the selection.
    public void SelectCell(int index, bool notify)
    {
        if (NotSelectIfIndexSame && index == CurSelectlIndex)
        {
            return;
        }

        DlgGridCell old = GetCell(CurSelectlIndex);
        if (old != null)
        {
            old.OnSelected(false);
        }

        DlgGridCell cell = GetCell(index);
        CurSelectlIndex = cell != null ? index : -1;
        if (cell == null)
        {
            return;
        }

        cell.OnSelected(true);
        if (notify && mOnSelectCell != null)
        {
            mOnSelectCell(cell, index);
        }
    }

    public void OnCellClick(DlgGridCell cell)
    {
        int index = mCells.IndexOf(cell);
        if (index >= 0 && index < mCellCount)
        {
            SelectCell(index, true);
        }
    }

    public virtual void Reposition()
    {
    }

    protected void SetCallbacks(DelegateCellEvent onCreate, DelegateCellEvent onSelect)
    {
        mOnCreateCell = onCreate;
        mOnSelectCell = onSelect;
        CurSelectlIndex = -1;
    }

    // The cells that the view holds in its view, in order.
    protected void UsePlacedCells(Transform parent)
    {
        mCells.Clear();
        for (int i = 0; i < parent.childCount; i++)
        {
            DlgGridCell cell = parent.GetChild(i).GetComponent<DlgGridCell>();
            if (cell != null)
            {
                mCells.Add(cell);
            }
        }
        mCellCount = mCells.Count;
    }

    // The first cell under parent is the template; more are made from it as count needs.
    protected void MakeCells(Transform parent, int count)
    {
        if (mCells.Count == 0)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                DlgGridCell template = parent.GetChild(i).GetComponent<DlgGridCell>();
                if (template != null)
                {
                    mCells.Add(template);
                    break;
                }
            }
        }

        if (mCells.Count == 0)
        {
            mCellCount = 0;
            return;
        }

        DlgGridCell first = mCells[0];
        while (mCells.Count < count)
        {
            DlgGridCell cell = Instantiate(first.gameObject, parent).GetComponent<DlgGridCell>();
            cell.name = first.name + mCells.Count;
            mCells.Add(cell);
        }

        mCellCount = Mathf.Max(0, count);
    }

    private void InitCell(DlgGridCell cell, int index)
    {
        DlgScrollCell scrollCell = cell.GetComponent<DlgScrollCell>();
        if (scrollCell != null)
        {
            scrollCell.Index = index;
            scrollCell.InitOnce();
        }

        DlgFitContentScrollCell fitCell = cell as DlgFitContentScrollCell;
        if (fitCell != null)
        {
            fitCell.InitOnce();
        }
    }
}
