public class DlgGeneralize : DlgPanel
{
    public void UpdateUI()
    {
    }
}
