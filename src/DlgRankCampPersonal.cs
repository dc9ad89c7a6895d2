public class DlgRankCampPersonal : DlgRankingBase
{
}
