/// <summary>
/// Declares no members of its own; it works as a plain DlgPanel.
/// </summary>
public class DlgLeagueRecord : DlgPanel
{
}
