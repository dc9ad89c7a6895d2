/// <summary>
/// The arena's players by wins.
/// </summary>
public class DlgArenaRankings : DlgTopRanking
{
    public const int RANK_ID = 8001;

    protected override int RankId { get { return RANK_ID; } }
}
