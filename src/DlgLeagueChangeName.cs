/// <summary>
/// Declares nothing of its own, so it works as a plain DlgPanel.
/// </summary>
public class DlgLeagueChangeName : DlgPanel
{
}
