/*
 * Keeps three lists and rebuilds the two scroll views from them. ReFreshPage copies the homeland
 * manager's open worlds into mWorlds, and each house reply replaces or appends its entry in
 * mHouses. An auction reply only records the owner's name in mOwners, keyed by world and house, so
 * the name shows once that house is in mHouses. Each change re-inits its view with the list's
 * count and redraws it, and the create callbacks read the lists by cell index. Showing the panel
 * refreshes the worlds and asks for the opening count, which ReFreshWorldOpenCountDown writes when
 * it arrives.
 */
using System.Collections.Generic;

/// <summary>
/// The houses at auction: the home worlds open, the count toward the next world's opening (now
/// of limit), and one cell for each house the server told about, with its world and number, its
/// state, its price and the owner its last bid gave it.
/// </summary>
public class DlgHomeAuctionFilter : DlgPanel
{
    public DlgScrollView _worldView;
    public UILabel _countDownLabel;
    public DlgScrollView _houseView;

    private List<int> mWorlds = new List<int>();
    private List<UEGSS2CHomeGetHouseInfoRE.Info> mHouses = new List<UEGSS2CHomeGetHouseInfoRE.Info>();
    private Dictionary<long, string> mOwners = new Dictionary<long, string>();

    public override void OnShow()
    {
        base.OnShow();
        ReFreshPage();
        UEC2SDlv.QueryOpenWorldCountDown();
    }

    public void ReFreshPage()
    {
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        mWorlds.Clear();
        if (homeMan != null && homeMan.GetOpenHomeWorldList() != null)
        {
            mWorlds.AddRange(homeMan.GetOpenHomeWorldList());
        }

        if (_worldView != null)
        {
            // Init sets the callbacks and clears the selection, and UpdateView(-1) then leaves no
            // cell selected.
            _worldView.Init(mWorlds.Count, OnWorldCellCreate);
            _worldView.UpdateView(-1);
        }
    }

    public void ReFreshWorldOpenCountDown(LANRAREL.HomeWorldOpenCountDown_Re rpc)
    {
        if (rpc != null && _countDownLabel != null)
        {
            _countDownLabel.text = rpc.now + "/" + rpc.limit;
        }
    }

    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe homeAllHouseInfo)
    {
    }

    // The bid went through: the house's owner is the one the reply names.
    public void UpdateHouseInfo(UEGSS2CHomeAcutionRe acutionReInfo)
    {
        if (acutionReInfo == null || acutionReInfo.info == null)
        {
            return;
        }
        mOwners[HouseKey(acutionReInfo.world_id, acutionReInfo.info.house_id)] = acutionReInfo.info.owner_name;
        RefreshHouses();
    }

    public void UpdateHouseInfo(UEGSS2CHomeGetHouseInfoRE houseInfo)
    {
        if (houseInfo == null || houseInfo.info == null)
        {
            return;
        }
        // A house is matched on world and house number; a new one goes to the end, so existing
        // cells keep their order.
        int index = mHouses.FindIndex(delegate(UEGSS2CHomeGetHouseInfoRE.Info h) { return h.world_id == houseInfo.info.world_id && h.house_id == houseInfo.info.house_id; });
        if (index >= 0)
        {
            mHouses[index] = houseInfo.info;
        }
        else
        {
            mHouses.Add(houseInfo.info);
        }
        RefreshHouses();
    }

    private static long HouseKey(int worldId, int houseId)
    {
        // The world goes into the high 32 bits and the house into the low 32, and the uint cast
        // keeps a negative house number out of the high bits. For example, world 3 and house 7
        // give 3·2^32 + 7 = 12884901895.
        return ((long)worldId << 32) | (uint)houseId;
    }

    private void RefreshHouses()
    {
        if (_houseView != null)
        {
            _houseView.Init(mHouses.Count, OnHouseCellCreate);
            _houseView.UpdateView(-1);
        }
    }

    private void OnWorldCellCreate(DlgGridCell cell, int index)
    {
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = mWorlds[index].ToString();
        }
    }

    private void OnHouseCellCreate(DlgGridCell cell, int index)
    {
        UEGSS2CHomeGetHouseInfoRE.Info info = mHouses[index];
        string owner;
        // A house with no recorded owner leaves owner null, which is shown as empty text.
        mOwners.TryGetValue(HouseKey(info.world_id, info.house_id), out owner);
        SetText(cell.GetCellComponent<UILabel>(0), info.world_id + "-" + info.house_id);
        SetText(cell.GetCellComponent<UILabel>(1), info.house_state.ToString());
        SetText(cell.GetCellComponent<UILabel>(2), info.price.ToString());
        SetText(cell.GetCellComponent<UILabel>(3), owner != null ? owner : string.Empty);
    }

    private void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
