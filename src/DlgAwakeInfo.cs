/*
 * Each time the panel is shown, the list is rebuilt from the host user's LuckyAwakeMan and handed
 * to the scroll view with a create and a select callback. The create callback looks up each
 * awakening's AWAKE_LUCKY_CONFIG by its luckyId. When the cell is a DlgServantShapeCell, that
 * config is stored on the cell. The select callback passes that same cell to DlgAwakeStar, so the
 * star-up dialog gets its config from the cell rather than looking it up again.
 */
using System.Collections.Generic;

/// <summary>
/// The host's awakenings: one cell an awakening with its name, stars and advance; a chosen one
/// opens its star-up.
/// </summary>
public class DlgAwakeInfo : DlgChild
{
    public DlgScrollView _awakeView;

    private List<AwakeInfo> mInfos = new List<AwakeInfo>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostUser user = UEGlobal.GetHostUser();
        UEHostLuckyAwake luckyAwake = user == null ? null : user.LuckyAwakeMan;
        // A missing host user or awake manager gives an empty list, so the view shows zero cells
        // instead of failing.
        mInfos = luckyAwake == null ? new List<AwakeInfo>() : luckyAwake.AwakeInfoList();
        if (_awakeView != null)
        {
            _awakeView.Init(mInfos.Count, OnAwakeCellCreate, OnAwakeCellSelect);
            _awakeView.UpdateView();
        }
    }

    private void OnAwakeCellCreate(DlgGridCell cell, int index)
    {
        AwakeInfo info = mInfos[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel star = cell.GetCellComponent<UILabel>(1);
        UILabel advance = cell.GetCellComponent<UILabel>(2);
        DataMan dataMan = UEGlobal.GetDataMan();
        DATA_TYPE type;
        // Because of the `as` cast, data of another type comes back as null, and the name is then
        // left empty.
        AWAKE_LUCKY_CONFIG conf = dataMan == null ? null : dataMan.GetData((uint)info.luckyId, ID_SPACE.ID_SPACE_CONFIG, out type) as AWAKE_LUCKY_CONFIG;
        DlgServantShapeCell shapeCell = cell as DlgServantShapeCell;
        if (shapeCell != null)
        {
            // The config is kept on the cell so that OnAwakeCellSelect can pass it on through the
            // cell alone.
            shapeCell.AwakeConf = conf;
        }
        if (name != null)
        {
            name.text = conf == null ? string.Empty : conf.name;
        }
        if (star != null)
        {
            star.text = info.star.ToString();
        }
        if (advance != null)
        {
            advance.text = info.advance.ToString();
        }
    }

    private void OnAwakeCellSelect(DlgGridCell cell, int index)
    {
        DlgAwakeStar star = UEGlobal.GetUIMan().OpenDialog<DlgAwakeStar>(false);
        // If the cell is not a DlgServantShapeCell, the cast yields null and SetInfo receives
        // null.
        star.SetInfo(cell as DlgServantShapeCell);
    }
}
