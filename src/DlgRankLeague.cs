public class DlgRankLeague : DlgRankingBase
{
}
