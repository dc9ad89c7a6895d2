public class DlgFeederTask : DlgPanel
{
    public void RefreshData()
    {
    }
}
