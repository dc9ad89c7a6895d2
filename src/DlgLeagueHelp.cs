/// <summary>
/// Declares no members, so it behaves exactly as DlgPanel does.
/// </summary>
public class DlgLeagueHelp : DlgPanel
{
}
