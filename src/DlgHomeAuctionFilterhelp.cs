/// <summary>
/// A panel class that declares nothing beyond what DlgPanel provides.
/// </summary>
public class DlgHomeAuctionFilterhelp : DlgPanel
{
}
