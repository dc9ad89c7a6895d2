public class DlgSkin : DlgPanel
{
    public void Refresh()
    {
    }

    public void UpdateView()
    {
    }
}
