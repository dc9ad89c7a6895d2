public class DlgRankWingFightPoint : DlgRankingBase
{
}
