/*
 * Lists the tasks the task manager knows, filtered by the host's state for each, in a scroll view
 * whose selection drives three buttons. Refresh rebuilds the id list and the view, keeping the old
 * selection index clamped into the new list. Selecting a cell sets which buttons show from that
 * task's state, and the buttons send the track call or a server notification for the task at the
 * selected index. Cell index i maps to mTaskIDs[i], since the view is built with the list's count.
 */
using System.Collections.Generic;
using TaskState = UEHostTask.TaskState;

/// <summary>
/// The task window: the tasks the host holds and those he may take (bounties have their own
/// window), one cell a task with its name and state. The selected task is taken or traced as
/// UEHostTask.TrackTask does it, and handed in: its award asked for once it is finished, else its
/// finish checked.
/// </summary>
public class DlgTaskMain : DlgPanel
{
    public DlgScrollView _taskView;
    public DlgButton _acceptButton;
    public DlgButton _traceButton;
    public DlgButton _deliverButton;

    private List<uint> mTaskIDs = new List<uint>();

    public override void OnInit()
    {
        base.OnInit();
        _acceptButton.SetOnClickCallback(OnTrackClick);
        _traceButton.SetOnClickCallback(OnTrackClick);
        _deliverButton.SetOnClickCallback(OnDeliverClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        mTaskIDs.Clear();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (hostTask != null && taskMan != null)
        {
            foreach (uint id in taskMan.GetTaskIDs())
            {
                UETaskDef.UETask task = taskMan.GetTaskTempByID(id);
                TaskState state = hostTask.GetTaskState(id);
                // States at or past OnSelf_CanGetPrize in the enum's order count as held; together
                // with NotSelf_Acceptable they are the only states listed.
                if (task.canBeShown && !task.IsBounty() && (state == TaskState.NotSelf_Acceptable || state >= TaskState.OnSelf_CanGetPrize))
                {
                    mTaskIDs.Add(id);
                }
            }
        }
        // The index is read before Init so the old selection survives a refresh: with 5 tasks now,
        // a former index 7 becomes 4, and -1 becomes 0.
        int selected = _taskView.CurSelectlIndex;
        _taskView.Init(mTaskIDs.Count, OnCreateCell, OnSelectCell);
        _taskView.UpdateView(mTaskIDs.Count > 0 ? UnityEngine.Mathf.Clamp(selected, 0, mTaskIDs.Count - 1) : -1);
        if (mTaskIDs.Count == 0)
        {
            // With no row to select, the buttons are set here from TaskState.Invalid instead of
            // from a cell.
            ShowButtons(TaskState.Invalid);
        }
    }

    private TaskState GetSelectedState()
    {
        int index = _taskView.CurSelectlIndex;
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        return index >= 0 && index < mTaskIDs.Count && hostTask != null ? hostTask.GetTaskState(mTaskIDs[index]) : TaskState.Invalid;
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask task = taskMan.GetTaskTempByID(mTaskIDs[index]);
        cell.GetCellComponent<UILabel>("Name").text = taskMan.GetTaskNameStringByID(task.taskName, task.taskId);
        cell.GetCellComponent<UILabel>("State").text = UEGlobal.GetString("TASK_STATE_" + UEGlobal.GetHostTaskMan().GetTaskState(task.taskId));
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        ShowButtons(GetSelectedState());
    }

    private void ShowButtons(TaskState state)
    {
        // Accept shows only for an acceptable task, deliver for any held one, and trace for a held
        // one past OnSelf_CanGetPrize.
        bool held = state >= TaskState.OnSelf_CanGetPrize;
        _acceptButton.Show(state == TaskState.NotSelf_Acceptable);
        _traceButton.Show(held && state != TaskState.OnSelf_CanGetPrize);
        _deliverButton.Show(held);
    }

    private void OnTrackClick()
    {
        if (_taskView.CurSelectlIndex >= 0)
        {
            UEHostTask.TrackTask(mTaskIDs[_taskView.CurSelectlIndex]);
        }
    }

    private void OnDeliverClick()
    {
        TaskState state = GetSelectedState();
        if (state >= TaskState.OnSelf_CanGetPrize)
        {
            // A task exactly at OnSelf_CanGetPrize asks for its award; any later state asks the
            // server to check its finish.
            UETaskDef.ClientNotification notify = state == TaskState.OnSelf_CanGetPrize ?
                UETaskDef.ClientNotification.TASK_CLT_NOTIFY_GET_AWARD : UETaskDef.ClientNotification.TASK_CLT_NOTIFY_CHECK_FINISH;
            UEC2SCmd.UEGSC2STaskNotify((uint)notify, mTaskIDs[_taskView.CurSelectlIndex]);
        }
    }
}
