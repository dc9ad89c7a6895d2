public class DlgServantInfo : DlgPanel
{
    public UEHostServant.ServantItem Item;

    public void RefineRe()
    {
    }

    public void UpdateView(bool arg0)
    {
    }

    public void UpdateView(int tid, bool arg1)
    {
    }
}
