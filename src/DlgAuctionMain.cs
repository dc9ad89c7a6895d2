/// <summary>
/// The auction window: a tab for buying (the search's lots) and one for the host's own stall,
/// each opening its own dialog and closing the other's, as the exchange window does.
/// </summary>
public class DlgAuctionMain : DlgTabMain
{
    public enum AuctionTab
    {
        BUY,
        SELL,
    }

    protected override int TabCount { get { return 2; } }

    protected override string TabNameKey { get { return "AUCTION_TAB"; } }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((AuctionTab)index)
        {
            case AuctionTab.BUY:
                return UEGlobal.GetUIMan().OpenDialog<DlgAuctionFilter>(false);
            case AuctionTab.SELL:
                return UEGlobal.GetUIMan().OpenDialog<DlgAuctionSell>(false);
        }
        return null;
    }
}
