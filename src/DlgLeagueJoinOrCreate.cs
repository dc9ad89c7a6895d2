public class DlgLeagueJoinOrCreate : DlgPanel
{
}
