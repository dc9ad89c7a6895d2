/// <summary>
/// Declares no members; everything it does comes from DlgPanel.
/// </summary>
public class DlgNoticeArrow : DlgPanel
{
}
