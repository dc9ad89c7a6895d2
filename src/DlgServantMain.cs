public class DlgServantMain : DlgPanel
{
    public void UpdateView()
    {
    }
}
