/// <summary>
/// Declares nothing of its own and works as its base panel.
/// </summary>
public class DlgLeagueWarPush : DlgPanel
{
}
