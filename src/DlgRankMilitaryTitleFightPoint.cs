/// <summary>
/// The players by their military titles' fight power.
/// </summary>
public class DlgRankMilitaryTitleFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2027;

    protected override int RankId { get { return RANK_ID; } }
}
