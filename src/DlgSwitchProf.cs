public class DlgSwitchProf : DlgPanel
{
    public void ShowTip()
    {
    }
}
