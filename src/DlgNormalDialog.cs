/// <summary>
/// Declares nothing itself; opening and closing follow DlgPanel.
/// </summary>
public class DlgNormalDialog : DlgPanel
{
}
