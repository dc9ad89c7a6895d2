public class DlgRankMountFightPoint : DlgRankingBase
{
}
