public class DlgRankCampLeague : DlgRankingBase
{
}
