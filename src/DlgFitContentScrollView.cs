/*
 * Reposition stacks the active cells top-down by their widget bounds and records the total height,
 * which IsFitContent compares with the view's UIWidget height. Cells either come from a caller's
 * list with no callbacks, or are made by MakeCells with a creation callback. Clear forgets only
 * caller-supplied cells and keeps made ones for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled column of cells of different heights, each below the last. Its content fits when the
/// cells are no higher than the view's widget. Its progress stays 0.
/// </summary>
public class DlgFitContentScrollView : DlgGridViewBase
{
    private bool mPlacedByCaller = false;

    public void Init(List<DlgGridCell> cells)
    {
        SetCallbacks(null, null);
        mPlacedByCaller = true;
        mCells.Clear();
        if (cells != null)
        {
            mCells.AddRange(cells);
        }
        mCellCount = mCells.Count;
    }

    public void Init(int count, DelegateCellEvent onCreate)
    {
        SetCallbacks(onCreate, null);
        mPlacedByCaller = false;
        MakeCells(transform, count);
    }

    public void Clear()
    {
        if (mPlacedByCaller)
        {
            mCells.Clear();
        }
        mCellCount = 0;
        CurSelectlIndex = -1;
        UpdateView();
    }

    public override void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < mCellCount && i < mCells.Count; i++)
        {
            DlgGridCell cell = mCells[i];
            if (cell == null || !cell.gameObject.activeSelf)
            {
                // Null or inactive cells take no height.
                continue;
            }

            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(cell.transform, cell.transform);
            Vector3 pos = cell.transform.localPosition;
            // For example, a cell whose bounds have max.y 10 and size 40, placed at y 0, moves to
            // -10 so its top sits at 0, and the next cell starts at -40.
            cell.transform.localPosition = new Vector3(pos.x, y - bounds.max.y, pos.z);
            y -= bounds.size.y;
        }
        mContentHeight = -y;
    }

    private float mContentHeight = 0f;

    public bool IsFitContent()
    {
        UIWidget view = GetComponent<UIWidget>();
        // With no UIWidget the content always counts as fitting; before the first Reposition the
        // height is 0, which fits.
        return view == null || mContentHeight <= view.height;
    }

    public float GetProgress()
    {
        return 0f;
    }
}
