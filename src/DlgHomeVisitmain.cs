/// <summary>
/// The homes to visit: one cell a house with its owner's name, and marks for a friend's, a league
/// mate's, and a gift waiting.
/// </summary>
public class DlgHomeVisitmain : DlgPanel
{
    public DlgScrollView _houseView;

    private LANRAREL.NormalHouseListGet_Re mHouses;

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
