/// <summary>
/// Adds no fields or methods, so it behaves as its base DlgPanel.
/// </summary>
public class DlgLeagueKPHelp : DlgPanel
{
}
