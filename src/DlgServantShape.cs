/*
 * Lists each distinct shape among the host's servants in a scroll view. UpdateView rebuilds
 * mShapes from each servant's base config shape_id, looked up in DataMan's config space, then
 * sizes the view to that list. The view's create callback, OnShapeCellCreate, reads mShapes by
 * index, so the list must not change between Init and cell creation.
 */
using System.Collections.Generic;

/// <summary>
/// The shapes of the host's servants: one cell a shape with its name, a lock while it is not
/// unlocked and a mark on the shape the host shows.
/// </summary>
public class DlgServantShape : DlgPanel
{
    public DlgScrollView _shapeView;

    private List<SERVANT_SHAPE_CONFIG> mShapes = new List<SERVANT_SHAPE_CONFIG>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        // The list is cleared first so that a missing manager gives an empty view, not stale
        // shapes.
        mShapes.Clear();
        UEHostServant hostServant = UEGlobal.GetHostServant();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (hostServant != null && dataMan != null)
        {
            List<UEHostServant.ServantItem> servants = hostServant.GetAllServants();
            for (int i = 0; i < servants.Count; i++)
            {
                if (servants[i].BaseConf == null)
                {
                    continue;
                }
                DATA_TYPE type;
                SERVANT_SHAPE_CONFIG shape = dataMan.GetData(servants[i].BaseConf.shape_id, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_SHAPE_CONFIG;
                // The linear Find keeps one entry per shape id: two servants sharing shape 5 add
                // it once.
                if (shape != null && mShapes.Find(delegate(SERVANT_SHAPE_CONFIG s) { return s.id == shape.id; }) == null)
                {
                    mShapes.Add(shape);
                }
            }
        }
        if (_shapeView != null)
        {
            _shapeView.Init(mShapes.Count, OnShapeCellCreate);
            _shapeView.UpdateView();
        }
    }

    private void OnShapeCellCreate(DlgGridCell cell, int index)
    {
        SERVANT_SHAPE_CONFIG shape = mShapes[index];
        UEHostServant hostServant = UEGlobal.GetHostServant();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        DlgServantShapeCell shapeCell = cell as DlgServantShapeCell;
        if (shapeCell != null)
        {
            shapeCell.ShapeConf = shape;
        }
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        UISprite used = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = shape.name;
        }
        if (locked != null)
        {
            // The lock sprite shows when there is no servant manager or when CanUnlockServantShape
            // is true for this id.
            locked.gameObject.SetActive(hostServant == null || hostServant.CanUnlockServantShape(shape.id));
        }
        if (used != null)
        {
            // The used mark appears only on the shape whose id equals the host's served shape id.
            used.gameObject.SetActive(host != null && host.GetServServantShapeID() == shape.id);
        }
    }
}
