/*
 * Lists the host's daily tasks of one type in a scroll view. Showing the panel fills the list with
 * the Daily type. RefreshData collects the matching task ids, and the view builds each cell from
 * the id at that cell's index.
 */
using System.Collections.Generic;

/// <summary>
/// The daily tasks: one cell a task with its name and how far it is done.
/// </summary>
public class DlgDailyTask : DlgPanel
{
    public DlgScrollView _taskView;

    private List<uint> mTaskIds = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Daily);
    }

    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE daily)
    {
        mTaskIds.Clear();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        List<UIDataDailyTask> tasks = hostTask != null ? hostTask.GetDailyTaskData() : null;
        for (int i = 0; tasks != null && i < tasks.Count; i++)
        {
            // ALL keeps every task; any other value keeps a task only when its task_type equals
            // the enum's integer value.
            if (daily == UETaskUIMan.TASK_DATELY_TYPE.ALL || tasks[i].task_type == (int)daily)
            {
                mTaskIds.Add((uint)tasks[i].taskID);
            }
        }
        if (_taskView != null)
        {
            // mTaskIds is filled before Init, because the cell callback indexes into it.
            _taskView.Init(mTaskIds.Count, OnTaskCellCreate);
            _taskView.UpdateView();
        }
    }

    private void OnTaskCellCreate(DlgGridCell cell, int index)
    {
        UIUtility.SetTaskCell(cell, mTaskIds[index]);
    }
}
