/// <summary>
/// The players by the tower floors they climbed.
/// </summary>
public class DlgRankHundredTower : DlgTopRanking
{
    public const int RANK_ID = 19;

    protected override int RankId { get { return RANK_ID; } }
}
