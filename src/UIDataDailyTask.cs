/// <summary>
/// UI data row from a DailyTask element, with taskID and task_type.
/// </summary>
public class UIDataDailyTask : UIDataBase
{
    public int taskID;
    public int task_type;
}
