using System.Collections.Generic;

/// <summary>
/// The adventure tasks of the adventure table (the simple and the hard task of each level): one
/// cell each with its name, how far it is done and a mark while its award waits to be taken.
/// </summary>
public class DlgAdventureLevel : DlgPanel
{
    public DlgScrollView _taskView;

    private List<uint> mTaskIds = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        mTaskIds.Clear();
        List<UIDataAdventure> adventures = UIDataUtil.GetLstAdventure();
        for (int i = 0; i < adventures.Count; i++)
        {
            if (adventures[i].simple_id > 0)
            {
                mTaskIds.Add((uint)adventures[i].simple_id);
            }
            if (adventures[i].hard_id > 0)
            {
                mTaskIds.Add((uint)adventures[i].hard_id);
            }
        }
        if (_taskView != null)
        {
            _taskView.Init(mTaskIds.Count, OnTaskCellCreate);
            _taskView.UpdateView();
        }
    }

    // completed: the task is done and its award taken; otherwise it has just succeeded.
    public void RefreshTaskCell(uint id, bool completed)
    {
        int index = mTaskIds.IndexOf(id);
        DlgGridCell cell = _taskView != null ? _taskView.GetCell(index) : null;
        if (cell == null)
        {
            return;
        }
        OnTaskCellCreate(cell, index);
        UISprite award = cell.GetCellComponent<UISprite>(2);
        if (award != null && completed)
        {
            award.gameObject.SetActive(false);
        }
    }

    private void OnTaskCellCreate(DlgGridCell cell, int index)
    {
        UIUtility.SetTaskCell(cell, mTaskIds[index]);
    }
}
