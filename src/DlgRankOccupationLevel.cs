public class DlgRankOccupationLevel : DlgRankingBase
{
}
