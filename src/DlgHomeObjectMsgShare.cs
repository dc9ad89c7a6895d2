using System.Collections.Generic;

/// <summary>
/// The host before the shared door of the homes: one cell for each house with an owner, by the
/// owner's name; choosing one goes into it, and its visit button opens the homes to visit. It
/// closes when the host leaves the region that opened it.
/// </summary>
public class DlgHomeObjectMsgShare : DlgPanel
{
    public DlgScrollView _houseView;
    public DlgButton _visitButton;

    private List<UEGSS2CSyncHouseInfo.house_info> mHouses = new List<UEGSS2CSyncHouseInfo.house_info>();
    private uint mRegionID;

    public override void OnInit()
    {
        base.OnInit();
        _visitButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgHomeVisitmain>(false); });
    }

    public void SetTriggerReginId(uint regionID)
    {
        mRegionID = regionID;
        UpdateHouses();
    }

    // The houses may come after the host already stands at the door; they fill the list anew.
    public void UpdateHouses()
    {
        // As for one house, a house can be gone into when it has an owner and its statu is 2.
        mHouses.Clear();
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        for (int i = 0; homeMan != null && homeMan.houseInfoList != null && i < homeMan.houseInfoList.Count; i++)
        {
            UEGSS2CSyncHouseInfo.house_info info = homeMan.houseInfoList[i];
            if (info != null && info.owner_id != 0 && info.statu == 2)
            {
                mHouses.Add(info);
            }
        }

        if (_houseView != null)
        {
            _houseView.Init(mHouses.Count, OnHouseCellCreate, OnHouseCellSelect);
            _houseView.UpdateView(-1);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        UEWorld world = UEGlobal.GetCurWorld();
        if (mRegionID != 0 && world != null && !world.IsInRegion(mRegionID))
        {
            mRegionID = 0;
            Close();
        }
    }

    private void OnHouseCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = mHouses[index].owner_id == UEGlobal.GetHostPlayerID() ? UEGlobal.GetString("HOMELAND_OUTSIDE_SELF_NAME") : mHouses[index].owner_name;
        }
    }

    private void OnHouseCellSelect(DlgGridCell cell, int index)
    {
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        UEGSS2CSyncHouseInfo.house_info info = mHouses[index];
        Close();
        if (homeMan != null)
        {
            homeMan.GoInHouse(true, info);
        }
    }
}
