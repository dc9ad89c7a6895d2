/// <summary>
/// The homes to visit: one cell a house with its owner's name, and marks for a friend's, a league
/// mate's, and a gift waiting. Shown, it asks for the houses; its buttons go into the chosen house
/// and open its visitors' board.
/// </summary>
public class DlgHomeVisitmain : DlgPanel
{
    public DlgScrollView _houseView;
    public DlgButton _enterButton;
    public DlgButton _boardButton;

    private LANRAREL.NormalHouseListGet_Re mHouses;

    public override void OnInit()
    {
        base.OnInit();
        _enterButton.SetOnClickCallback(OnEnterClick);
        _boardButton.SetOnClickCallback(OnBoardClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        UEWorld world = UEGlobal.GetCurWorld();
        UEC2SDlv.AskNormalHouseList(world == null ? 0 : world.InstanceID, UEGlobal.GetHostPlayerID());
    }

    // The chosen house is gone into, as its owner lets.
    private void OnEnterClick()
    {
        LANRAREL.Rpcdata.HouseItem house = GetChosenHouse();
        if (house != null)
        {
            UEC2SCmd.EnterHome(house.roleid);
        }
    }

    private void OnBoardClick()
    {
        LANRAREL.Rpcdata.HouseItem house = GetChosenHouse();
        if (house != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgHomeBoard>(false).SetOwner(house.roleid);
        }
    }

    private LANRAREL.Rpcdata.HouseItem GetChosenHouse()
    {
        int index = _houseView.CurSelectlIndex;
        if (mHouses == null || index < 0 || index >= mHouses.house_item_vector.Count)
        {
            return null;
        }
        return mHouses.house_item_vector[index];
    }

    public void UpdateData(LANRAREL.NormalHouseListGet_Re rpc)
    {
        mHouses = rpc;
        if (_houseView != null)
        {
            _houseView.Init(rpc == null || rpc.house_item_vector == null ? 0 : rpc.house_item_vector.Count, OnHouseCellCreate);
            _houseView.UpdateView();
        }
    }

    private void OnHouseCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.HouseItem house = mHouses.house_item_vector[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        SetMark(cell.GetCellComponent<UISprite>(1), house.is_friend != 0);
        SetMark(cell.GetCellComponent<UISprite>(2), house.is_leaguemate != 0);
        SetMark(cell.GetCellComponent<UISprite>(3), house.is_have_gift != 0);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(house.role_name);
        }
    }

    private void SetMark(UISprite mark, bool show)
    {
        if (mark != null)
        {
            mark.gameObject.SetActive(show);
        }
    }
}
