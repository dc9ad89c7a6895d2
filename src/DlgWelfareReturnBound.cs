public class DlgWelfareReturnBound : DlgPanel
{
    public void RefreshBoundInfo()
    {
    }
}
