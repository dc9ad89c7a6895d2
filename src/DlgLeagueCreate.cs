public class DlgLeagueCreate : DlgPanel
{
}
