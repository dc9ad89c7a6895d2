public class DlgAuctionSellSetting : DlgPanel
{
}
