public class DlgMountSecondPage : DlgPanel
{
    public void SelectPanel(int type, int arg1)
    {
    }
}
