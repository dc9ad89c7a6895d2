/// <summary>
/// A panel type that adds no members to DlgPanel.
/// </summary>
public class DlgWelfareNotice3 : DlgPanel
{
}
