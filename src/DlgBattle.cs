public class DlgBattle : DlgPanel
{
    public void RefreshRegisterState()
    {
    }
}
