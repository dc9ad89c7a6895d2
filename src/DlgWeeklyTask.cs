/*
 * Lists the host's tasks of one kind in a scroll view, one cell per task id, and shows how many
 * times this week's tasks were wiped out; showing the dialog refreshes both for the weekly kind.
 */
using System.Collections.Generic;

/// <summary>
/// The weekly tasks: one cell a task with its name and how far it is done, and how many times
/// this week they were wiped out.
/// </summary>
public class DlgWeeklyTask : DlgPanel
{
    public DlgScrollView _taskView;
    public UILabel _wipeoutLabel;

    private List<uint> mTaskIds = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
        RefreshWipeoutInfo();
    }

    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE weekly)
    {
        mTaskIds.Clear();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        List<UIDataDailyTask> tasks = hostTask != null ? hostTask.GetDailyTaskData() : null;
        for (int i = 0; tasks != null && i < tasks.Count; i++)
        {
            // ALL keeps every task; any other kind keeps only tasks whose task_type equals that
            // kind's number.
            if (weekly == UETaskUIMan.TASK_DATELY_TYPE.ALL || tasks[i].task_type == (int)weekly)
            {
                mTaskIds.Add((uint)tasks[i].taskID);
            }
        }
        if (_taskView != null)
        {
            // Cells index mTaskIds, so the list is filled before the view is built.
            _taskView.Init(mTaskIds.Count, OnTaskCellCreate);
            _taskView.UpdateView();
        }
    }

    public void RefreshWipeoutInfo()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (_wipeoutLabel != null)
        {
            // Shows "0" when there is no task manager.
            _wipeoutLabel.text = hostTask == null ? "0" : hostTask.WipeoutWeekTaskTime.ToString();
        }
    }

    private void OnTaskCellCreate(DlgGridCell cell, int index)
    {
        UIUtility.SetTaskCell(cell, mTaskIds[index]);
    }
}
