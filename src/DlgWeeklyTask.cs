public class DlgWeeklyTask : DlgPanel
{
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE weekly)
    {
    }

    public void RefreshWipeoutInfo()
    {
    }
}
