/// <summary>
/// Declares no members; it is a plain DlgPanel.
/// </summary>
public class DlgPlayerTransform : DlgPanel
{
}
