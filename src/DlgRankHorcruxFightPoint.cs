/// <summary>
/// The players by their horcruxes' fight power.
/// </summary>
public class DlgRankHorcruxFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2026;

    protected override int RankId { get { return RANK_ID; } }
}
