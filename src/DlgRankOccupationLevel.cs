/// <summary>
/// The players of a profession by level.
/// </summary>
public class DlgRankOccupationLevel : DlgTopRanking
{
    public const int RANK_ID = 2008;

    protected override int RankId { get { return RANK_ID; } }
}
