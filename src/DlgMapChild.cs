/*
 * Keeps the icon name set for each map point by id, and draws the point list from UIDataUtil into
 * the scroll view. Showing reloads the list and rebuilds the view. Setting one point's icon stores
 * it and redraws just that point's cell, or does a full refresh when no list is loaded yet.
 */
using System.Collections.Generic;

/// <summary>
/// The special points of the camp battle's map: one cell a point of the map's table, with the
/// icon its camp's tower or strongpoint has now.
/// </summary>
public class DlgMapChild : DlgChild
{
    public DlgScrollView _pointView;

    private List<UIDataCampBattleMapPoint> mPoints = null;
    /// <summary>
    /// Survives reloads of mPoints, so icons set earlier still apply when cells are drawn again.
    /// </summary>
    private Dictionary<int, string> mIcons = new Dictionary<int, string>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshPoints();
    }

    public void ReSetSpecailPoint(int id, string icon_name)
    {
        mIcons[id] = icon_name;
        if (mPoints == null)
        {
            RefreshPoints();
            return;
        }

        // An id that is not in the list gives -1, so its icon is only stored for later.
        int index = mPoints.FindIndex(delegate(UIDataCampBattleMapPoint p) { return p.id == id; });
        DlgGridCell cell = _pointView == null || index < 0 ? null : _pointView.GetCell(index);
        if (cell != null)
        {
            OnPointCellCreate(cell, index);
        }
    }

    private void RefreshPoints()
    {
        mPoints = UIDataUtil.GetLstCampBattleMapPoint();
        if (_pointView != null)
        {
            _pointView.Init(mPoints.Count, OnPointCellCreate);
            _pointView.UpdateView(-1);
        }
    }

    private void OnPointCellCreate(DlgGridCell cell, int index)
    {
        UISprite icon = cell.GetCellComponent<UISprite>(0);
        string iconName;
        if (icon != null && mIcons.TryGetValue(mPoints[index].id, out iconName))
        {
            UEUITools.SetSpriteName(icon, iconName);
        }
    }
}
