/// <summary>
/// The players by fight power.
/// </summary>
public class DlgRankPlayerFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2002;

    protected override int RankId { get { return RANK_ID; } }
}
