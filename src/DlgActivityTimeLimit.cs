public class DlgActivityTimeLimit : DlgPanel
{
    public void RefreshActivity()
    {
    }
}
