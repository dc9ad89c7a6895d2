public class DlgRankHundredTower : DlgRankingBase
{
}
