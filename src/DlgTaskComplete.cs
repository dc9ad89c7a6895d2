/*
 * Shows a finished task's name, then closes itself. Each call restarts a countdown that Tick
 * lowers by frame time, and the panel closes once the countdown reaches zero.
 */
using UnityEngine;

/// <summary>
/// Tells that a task is done, with its name, for SHOW_TIME seconds.
/// </summary>
public class DlgTaskComplete : DlgPanel
{
    public const float SHOW_TIME = 2.0f;

    public UILabel _taskLabel;

    private float mLeftTime = 0f;

    public void ShowTaskComplte(uint taskId)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask taskTemp = taskMan != null ? taskMan.GetTaskTempByID(taskId) : null;
        if (_taskLabel != null)
        {
            // An id the task manager does not know leaves the label empty rather than keeping the
            // previous name.
            _taskLabel.text = taskTemp != null ? taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId) : string.Empty;
        }
        mLeftTime = SHOW_TIME;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mLeftTime > 0f)
        {
            mLeftTime -= Time.deltaTime;
            if (mLeftTime <= 0f)
            {
                Close();
            }
        }
    }
}
