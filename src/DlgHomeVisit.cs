/// <summary>
/// Declares a panel that adds no members of its own to DlgPanel.
/// </summary>
public class DlgHomeVisit : DlgPanel
{
}
