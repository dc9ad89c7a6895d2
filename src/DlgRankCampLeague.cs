/// <summary>
/// The leagues by their camp battle's points.
/// </summary>
public class DlgRankCampLeague : DlgTopRanking
{
    public const int RANK_ID = 102;

    protected override int RankId { get { return RANK_ID; } }
}
