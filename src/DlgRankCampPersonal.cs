/// <summary>
/// The players by their camp battle's points.
/// </summary>
public class DlgRankCampPersonal : DlgTopRanking
{
    public const int RANK_ID = 2018;

    protected override int RankId { get { return RANK_ID; } }
}
