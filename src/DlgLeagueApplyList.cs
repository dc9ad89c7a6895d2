public class DlgLeagueApplyList : DlgPanel
{
    public int Page;

    public void SetData()
    {
    }
}
