/// <summary>
/// Adds no members, so it behaves exactly as DlgPanel.
/// </summary>
public class DlgLeagueWar : DlgPanel
{
}
