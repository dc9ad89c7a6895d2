public class DlgAuctionSearch : DlgPanel
{
}
