/// <summary>
/// Holds only the task period filter used by the task UI: all, daily or weekly.
/// </summary>
public class UETaskUIMan
{
    public enum TASK_DATELY_TYPE
    {
        ALL = 0,
        Daily = 1,
        Weekly = 2,
    }
}
