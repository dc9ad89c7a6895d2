public class DlgRankAchievement : DlgRankingBase
{
}
