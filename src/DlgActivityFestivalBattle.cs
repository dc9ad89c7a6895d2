public class DlgActivityFestivalBattle : DlgPanel
{
    public void RefreshRegisterState()
    {
    }
}
