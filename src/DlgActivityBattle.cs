public class DlgActivityBattle : DlgPanel
{
    public void RefreshRegisterState()
    {
    }
}
