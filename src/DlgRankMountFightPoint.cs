/// <summary>
/// The players by their mounts' fight power.
/// </summary>
public class DlgRankMountFightPoint : DlgTopRanking
{
    public const int RANK_ID = 2005;

    protected override int RankId { get { return RANK_ID; } }
}
