/// <summary>
/// The time-limited activities: how many activity tasks the host has.
/// </summary>
public class DlgActivityTimeLimit : DlgPanel
{
    public UILabel _activityTaskLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshActivity();
    }

    public void RefreshActivity()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (_activityTaskLabel != null)
        {
            _activityTaskLabel.text = hostTask != null ? hostTask.GetTaskCountWithSameType(UETaskDef.TaskType.TASK_ACTIVITY).ToString() : string.Empty;
        }
    }
}
