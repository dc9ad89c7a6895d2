/// <summary>
/// A panel type that adds no members to DlgPanel.
/// </summary>
public class DlgWhatsNew2 : DlgPanel
{
}
