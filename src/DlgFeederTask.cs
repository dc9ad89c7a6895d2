using System.Collections.Generic;

/// <summary>
/// The feeder tasks: one cell a task with its name and how far it is done.
/// </summary>
public class DlgFeederTask : DlgPanel
{
    public DlgScrollView _taskView;

    private List<uint> mTaskIds = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshData();
    }

    public void RefreshData()
    {
        mTaskIds.Clear();
        List<UIDataFeederTask> tasks = UIDataUtil.GetLstFeederTask();
        for (int i = 0; tasks != null && i < tasks.Count; i++)
        {
            mTaskIds.Add((uint)tasks[i].task_id);
        }
        if (_taskView != null)
        {
            _taskView.Init(mTaskIds.Count, OnTaskCellCreate);
            _taskView.UpdateView();
        }
    }

    private void OnTaskCellCreate(DlgGridCell cell, int index)
    {
        UIUtility.SetTaskCell(cell, mTaskIds[index]);
    }
}
