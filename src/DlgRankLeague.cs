/// <summary>
/// The leagues.
/// </summary>
public class DlgRankLeague : DlgTopRanking
{
    public const int RANK_ID = 2101;

    protected override int RankId { get { return RANK_ID; } }
}
