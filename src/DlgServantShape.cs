public class DlgServantShape : DlgPanel
{
    public void UpdateView()
    {
    }
}
