/// <summary>
/// The players by their servants' fight power.
/// </summary>
public class DlgRankServentFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2007;

    protected override int RankId { get { return RANK_ID; } }
}
