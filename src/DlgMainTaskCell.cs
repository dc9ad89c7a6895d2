using UnityEngine;

/// <summary>
/// One task of the main UI's task list: its name, an animation when the task is received or
/// finished (isPlayingAni while it plays), a click effect and a "new" tip.
/// </summary>
public class DlgMainTaskCell : DlgGridCell
{
    public UILabel _nameLabel;
    public GameObject _clickEffect;
    public GameObject NewTipObj;

    public uint _taskID;
    public bool isPlayingAni;

    public void RefreshData(uint taskTID)
    {
        _taskID = taskTID;
        UpdateData();
    }

    public void UpdateData()
    {
        if (_nameLabel == null)
        {
            return;
        }

        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask taskTemp = taskMan != null ? taskMan.GetTaskTempByID(_taskID) : null;
        _nameLabel.text = taskTemp != null ? taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId) : string.Empty;
    }

    // The cell's tweens of the animation's group play; isPlayingAni stays set until they end.
    public void PlayAni(DlgMainTask.TaskAniParam taskAniParam)
    {
        if (taskAniParam == null)
        {
            return;
        }

        isPlayingAni = UEUITools.PlayTween(this, (int)taskAniParam.aniType, true, "OnAniFinished");
    }

    public void ResetAllAnim()
    {
        UEUITools.ResetTween(this, (int)DlgMainTask.TaskAniType.TASK_RECEIVE, true, true);
        UEUITools.ResetTween(this, (int)DlgMainTask.TaskAniType.TASK_FINISHED, true, true);
        isPlayingAni = false;
    }

    public void ShowClickEffect(bool show)
    {
        if (_clickEffect != null)
        {
            _clickEffect.SetActive(show);
        }
    }

    // The tip shows once, for a cell that shows a task.
    public bool CanShowNewTip()
    {
        return NewTipObj != null && !NewTipObj.activeSelf && _taskID > 0 && IsShow();
    }

    private void OnAniFinished()
    {
        isPlayingAni = false;
    }
}
