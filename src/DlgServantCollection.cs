public class DlgServantCollection : DlgPanel
{
    public void UpdateSummonView()
    {
    }

    public void UpdateView(bool arg0, bool arg1)
    {
    }
}
