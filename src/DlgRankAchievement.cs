/// <summary>
/// The players by achievement.
/// </summary>
public class DlgRankAchievement : DlgTopRanking
{
    public const int RANK_ID = 2014;

    protected override int RankId { get { return RANK_ID; } }
}
