public class DlgDailyTask : DlgPanel
{
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE daily)
    {
    }
}
