public class DlgMarriageInfo : DlgPanel
{
    public void RefreshMarryState()
    {
    }
}
