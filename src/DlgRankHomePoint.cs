/// <summary>
/// The players by their homes' points.
/// </summary>
public class DlgRankHomePoint : DlgTopRanking
{
    public const int RANK_ID = 2017;

    protected override int RankId { get { return RANK_ID; } }
}
