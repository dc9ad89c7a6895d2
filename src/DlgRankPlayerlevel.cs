public class DlgRankPlayerlevel : DlgRankingBase
{
}
