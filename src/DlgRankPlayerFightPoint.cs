public class DlgRankPlayerFightPoint : DlgRankingBase
{
}
