/// <summary>
/// The auction search by name: the lots whose item's name holds the text typed are asked for from
/// the first page.
/// </summary>
public class DlgAuctionSearch : DlgPanel
{
    public UIInput _nameInput;
    public DlgButton _searchButton;

    public override void OnInit()
    {
        base.OnInit();
        _searchButton.SetOnClickCallback(OnSearchClick);
    }

    private void OnSearchClick()
    {
        UEAuctionMan auctionMan = UEGlobal.GetAuctionMan();
        if (auctionMan == null)
        {
            return;
        }
        LANRAREL.AuctionListWithFilters search = new LANRAREL.AuctionListWithFilters();
        search.roleid = UEGlobal.GetHostPlayerID();
        search.filter_namesubstr = UEDataUtil.MarshalString(_nameInput.value);
        auctionMan.LastSearch = search;
        auctionMan.CurPage = 0;
        auctionMan.AuctionSearch();
        Close();
    }
}
