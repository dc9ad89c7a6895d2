/// <summary>
/// A panel type that adds no members to DlgPanel.
/// </summary>
public class DlgWhatsNew3 : DlgPanel
{
}
