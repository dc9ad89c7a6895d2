public class DlgRank3V3 : DlgRankingBase
{
}
