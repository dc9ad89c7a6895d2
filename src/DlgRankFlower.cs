public class DlgRankFlower : DlgRankingBase
{
}
