public class DlgRankHorcruxFightPoint : DlgRankingBase
{
}
