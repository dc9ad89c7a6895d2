/// <summary>
/// A panel type with no members beyond those of DlgPanel.
/// </summary>
public class DlgHomePoint : DlgPanel
{
}
