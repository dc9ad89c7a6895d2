public class DlgRankHomePoint : DlgRankingBase
{
}
