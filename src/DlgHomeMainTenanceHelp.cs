/// <summary>
/// A panel type that adds no fields or methods to DlgPanel.
/// </summary>
public class DlgHomeMainTenanceHelp : DlgPanel
{
}
