/// <summary>
/// The players by level.
/// </summary>
public class DlgRankPlayerlevel : DlgTopRanking
{
    public const int RANK_ID = 2001;

    protected override int RankId { get { return RANK_ID; } }
}
