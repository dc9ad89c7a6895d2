/*
 * Builds the activity list from the ActivityInfo rows of the UI data manager, shows the host's
 * count of activity tasks, and marks each cell whose team dungeon the host is registered for.
 * RefreshActivity runs on every show: it refills mActivities, initialises the scroll view with
 * OnActivityCellCreate, which names each cell from its dungeon config, and then calls
 * CheckTeamRegiser to set the marks. Cell index i always stands for mActivities[i], so the list
 * must be refilled before the view is initialised.
 */
using System.Collections.Generic;

/// <summary>
/// The activities: how many activity tasks the host has, and one cell an activity of the
/// activity table with its team dungeon and a mark while the host is signed up for it.
/// </summary>
public class DlgActivityInfo : DlgPanel
{
    public UILabel _activityTaskLabel;
    public DlgScrollView _activityView;

    /// <summary>
    /// Rows are kept in the order the data dictionary's Values enumerate them, and the cell
    /// callbacks index into this list.
    /// </summary>
    private List<UIDataActivityInfo> mActivities = new List<UIDataActivityInfo>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshActivity();
    }

    /// <summary>
    /// The loop stops at the shorter of the cell list and the activity list, so any extra cells
    /// keep whatever mark they had.
    /// </summary>
    public void CheckTeamRegiser()
    {
        if (_activityView == null)
        {
            return;
        }
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        List<DlgGridCell> cells = _activityView.GetCellList();
        for (int i = 0; i < cells.Count && i < mActivities.Count; i++)
        {
            UISprite registered = cells[i].GetCellComponent<UISprite>(1);
            if (registered != null)
            {
                // A missing team dungeon manager hides the mark, and the check uses the
                // ACTIVITY_INSTANCE platform type.
                registered.gameObject.SetActive(man != null && man.IsRegisteDungeon((int)mActivities[i].dungeonTeamID, UETeamPlatformBaseMan.ClientPlatformType.ACTIVITY_INSTANCE));
            }
        }
    }

    public void RefreshActivity()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (_activityTaskLabel != null)
        {
            _activityTaskLabel.text = hostTask != null ? hostTask.GetTaskCountWithSameType(UETaskDef.TaskType.TASK_ACTIVITY).ToString() : string.Empty;
        }
        // Clearing first keeps repeated shows from adding the same rows twice.
        mActivities.Clear();
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        // With no manager or no dictionary the list stays empty, so the view is initialised with
        // zero cells.
        Dictionary<int, UIDataBase> dataDic = dataMan != null ? dataMan.GetDataDic(UIDataType.ActivityInfo, 0) : null;
        if (dataDic != null)
        {
            foreach (UIDataBase row in dataDic.Values)
            {
                // Rows of any other type fail the as cast and are skipped.
                UIDataActivityInfo activity = row as UIDataActivityInfo;
                if (activity != null)
                {
                    mActivities.Add(activity);
                }
            }
        }
        if (_activityView != null)
        {
            _activityView.Init(mActivities.Count, OnActivityCellCreate);
            _activityView.UpdateView();
        }
        // This runs after the view is rebuilt so the marks land on the cells that now exist.
        CheckTeamRegiser();
    }

    private void OnActivityCellCreate(DlgGridCell cell, int index)
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            // With no dungeon manager the name is left empty.
            name.text = dungeon != null ? dungeon.GetNameWithDiffculty(UEDataUtil.GetDungeonConfig(mActivities[index].dungeonTeamID)) : string.Empty;
        }
    }
}
