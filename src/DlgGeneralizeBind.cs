public class DlgGeneralizeBind : DlgPanel
{
    public void UpdateUI()
    {
    }
}
