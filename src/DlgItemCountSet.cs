/// <summary>
/// A count panel that adds no members to DlgPanel.
/// </summary>
public class DlgItemCountSet : DlgPanel
{
}
