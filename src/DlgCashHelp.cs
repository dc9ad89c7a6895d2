/// <summary>
/// Declares no members, so it behaves exactly as a DlgPanel.
/// </summary>
public class DlgCashHelp : DlgPanel
{
}
