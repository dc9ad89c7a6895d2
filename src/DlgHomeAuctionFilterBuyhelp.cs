/// <summary>
/// A panel class with no members beyond what DlgPanel provides.
/// </summary>
public class DlgHomeAuctionFilterBuyhelp : DlgPanel
{
}
