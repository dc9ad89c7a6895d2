public class DlgAuctionMain : DlgPanel
{
}
