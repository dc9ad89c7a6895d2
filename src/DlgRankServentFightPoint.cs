public class DlgRankServentFightPoint : DlgRankingBase
{
}
