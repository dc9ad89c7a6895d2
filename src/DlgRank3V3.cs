/// <summary>
/// The players by 3V3 arena wins.
/// </summary>
public class DlgRank3V3 : DlgTopRanking
{
    public const int RANK_ID = 8002;

    protected override int RankId { get { return RANK_ID; } }
}
