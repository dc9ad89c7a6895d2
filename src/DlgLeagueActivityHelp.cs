/// <summary>
/// Adds no members, so it behaves just like its base DlgPanel.
/// </summary>
public class DlgLeagueActivityHelp : DlgPanel
{
}
