public class DlgRankMilitaryTitleFightPoint : DlgRankingBase
{
}
