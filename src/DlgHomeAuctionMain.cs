/// <summary>
/// A panel type adding no fields or methods to DlgPanel.
/// </summary>
public class DlgHomeAuctionMain : DlgPanel
{
}
