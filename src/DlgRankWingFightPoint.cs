/// <summary>
/// The players by their wings' fight power.
/// </summary>
public class DlgRankWingFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2006;

    protected override int RankId { get { return RANK_ID; } }
}
