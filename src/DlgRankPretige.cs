/// <summary>
/// The players by prestige.
/// </summary>
public class DlgRankPretige : DlgTopRanking
{
    public const int RANK_ID = 2015;

    protected override int RankId { get { return RANK_ID; } }
}
