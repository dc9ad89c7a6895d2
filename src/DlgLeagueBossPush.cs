/// <summary>
/// Adds no members, so it acts purely as a DlgPanel.
/// </summary>
public class DlgLeagueBossPush : DlgPanel
{
}
