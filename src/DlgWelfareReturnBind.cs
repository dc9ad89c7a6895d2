public class DlgWelfareReturnBind : DlgPanel
{
    public void RefreshBindInfo()
    {
    }
}
