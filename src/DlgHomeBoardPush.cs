/// <summary>
/// A panel type with no members of its own beyond DlgPanel.
/// </summary>
public class DlgHomeBoardPush : DlgPanel
{
}
