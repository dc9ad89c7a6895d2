/// <summary>
/// A panel type that adds no members of its own to DlgPanel.
/// </summary>
public class DlgHelpHint : DlgPanel
{
}
