/// <summary>
/// The players by the flowers they were given.
/// </summary>
public class DlgRankFlower : DlgTopRanking
{
    public const int RANK_ID = 2013;

    protected override int RankId { get { return RANK_ID; } }
}
