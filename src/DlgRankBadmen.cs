public class DlgRankBadmen : DlgRankingBase
{
}
