/// <summary>
/// The players by arena wins.
/// </summary>
public class DlgRankPlayerArena : DlgTopRanking
{
    public const int RANK_ID = 8001;

    protected override int RankId { get { return RANK_ID; } }
}
