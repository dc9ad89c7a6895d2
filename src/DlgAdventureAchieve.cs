/*
 * Gathers achievement ids from each achievement's comma-separated included_achievements, keeping
 * each id once in the order first seen, and shows one cell per id through UIUtility.SetTaskCell.
 * AchievementDataUpdateCallBack redraws only the cell of one id.
 */
using System.Collections.Generic;

/// <summary>
/// The achievements of the achievement table: one cell each with its name, how far it is done and
/// a mark while its award waits to be taken.
/// </summary>
public class DlgAdventureAchieve : DlgPanel
{
    public DlgScrollView _achieveView;

    private List<uint> mAchieveIds = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        mAchieveIds.Clear();
        List<UIDataAchievement> achievements = UIDataUtil.GetLstAchievement();
        for (int i = 0; i < achievements.Count; i++)
        {
            // An achievement with a null or empty list adds nothing.
            if (string.IsNullOrEmpty(achievements[i].included_achievements))
            {
                continue;
            }
            string[] ids = achievements[i].included_achievements.Split(',');
            for (int j = 0; j < ids.Length; j++)
            {
                uint id;
                // Parts that do not parse as uint are dropped, and an id already present is
                // ignored, so "3,5,3" adds 3 and then 5.
                if (uint.TryParse(ids[j], out id) && !mAchieveIds.Contains(id))
                {
                    mAchieveIds.Add(id);
                }
            }
        }
        if (_achieveView != null)
        {
            _achieveView.Init(mAchieveIds.Count, OnAchieveCellCreate);
            _achieveView.UpdateView();
        }
    }

    public void AchievementDataUpdateCallBack(uint id)
    {
        // An id not in the list gives -1, and the cell is redrawn only if GetCell returns a cell.
        int index = mAchieveIds.IndexOf(id);
        DlgGridCell cell = _achieveView != null ? _achieveView.GetCell(index) : null;
        if (cell != null)
        {
            OnAchieveCellCreate(cell, index);
        }
    }

    private void OnAchieveCellCreate(DlgGridCell cell, int index)
    {
        UIUtility.SetTaskCell(cell, mAchieveIds[index]);
    }
}
