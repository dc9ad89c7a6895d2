public class DlgRankPretige : DlgRankingBase
{
}
