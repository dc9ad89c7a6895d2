using System.Collections.Generic;

/// <summary>
/// The home's store: the furniture the host owns and has not put in the house, one cell a kind
/// with its name and the count stored; built anew each time it is inited or shown.
/// </summary>
public class DlgHomeFurnitureStore : DlgPanel
{
    public DlgGridView typeView;

    private List<uint> mTids = new List<uint>();

    public override void Init()
    {
        base.Init();

        mTids.Clear();
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        if (homeMan != null)
        {
            mTids = homeMan.GetShopTids(true);
        }
        typeView.Init(mTids.Count, OnTypeCellCreate);
        typeView.UpdateView(-1);
    }

    public override void OnShow()
    {
        base.OnShow();
        Init();
    }

    private void OnTypeCellCreate(DlgGridCell cell, int index)
    {
        DATA_TYPE dt;
        FURNITURE_CONFIG config = UEGlobal.GetDataMan().GetData(mTids[index], ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel count = cell.GetCellComponent<UILabel>(1);
        if (name != null && config != null)
        {
            name.text = config.name;
        }
        if (count != null)
        {
            count.text = UEGlobal.GetHomelandMan().GetFurnitureNumByTid(mTids[index])[2].ToString();
        }
    }
}
