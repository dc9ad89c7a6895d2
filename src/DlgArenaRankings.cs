public class DlgArenaRankings : DlgRankingBase
{
}
