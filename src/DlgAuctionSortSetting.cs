/// <summary>
/// Declares no members of its own, so it acts only as a plain DlgPanel.
/// </summary>
public class DlgAuctionSortSetting : DlgPanel
{
}
