using System.Collections.Generic;

/// <summary>
/// Tells of the tasks newly open to the host: the name of the latest one and how many there are.
/// It closes when none is left. The accept button takes the latest as UEHostTask.TrackTask does.
/// </summary>
public class DlgNewTaskNotify : DlgPanel
{
    public UILabel _taskLabel;
    public UILabel _countLabel;
    public DlgButton _acceptButton;

    private List<uint> mTaskIDs = new List<uint>();

    public override void OnInit()
    {
        base.OnInit();
        _acceptButton.SetOnClickCallback(OnAcceptClick);
    }

    private void OnAcceptClick()
    {
        uint latest = mTaskIDs.Count > 0 ? mTaskIDs[mTaskIDs.Count - 1] : 0;
        if (latest > 0 && UEHostTask.TrackTask(latest))
        {
            RemoveNewTask(latest);
        }
    }

    public void AddNewTask(uint taskID)
    {
        if (!mTaskIDs.Contains(taskID))
        {
            mTaskIDs.Add(taskID);
        }
        Refresh();
    }

    public void RemoveNewTask(uint taskID)
    {
        mTaskIDs.Remove(taskID);
        if (mTaskIDs.Count == 0)
        {
            Close();
            return;
        }
        Refresh();
    }

    private void Refresh()
    {
        uint latest = mTaskIDs.Count > 0 ? mTaskIDs[mTaskIDs.Count - 1] : 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask taskTemp = taskMan != null && latest > 0 ? taskMan.GetTaskTempByID(latest) : null;

        if (_taskLabel != null)
        {
            _taskLabel.text = taskTemp != null ? taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId) : string.Empty;
        }

        if (_countLabel != null)
        {
            _countLabel.text = mTaskIDs.Count.ToString();
        }
    }
}
