public class DlgRankPlayerArena : DlgRankingBase
{
}
