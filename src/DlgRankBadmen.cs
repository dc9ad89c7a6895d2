/// <summary>
/// The players by their evil.
/// </summary>
public class DlgRankBadmen : DlgTopRanking
{
    public const int RANK_ID = 2012;

    protected override int RankId { get { return RANK_ID; } }
}
