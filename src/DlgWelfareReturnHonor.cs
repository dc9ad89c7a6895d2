public class DlgWelfareReturnHonor : DlgPanel
{
    public void RefreshHonorInfo()
    {
    }
}
