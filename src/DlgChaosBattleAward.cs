/*
 * Each time the panel is shown, it asks the chaos war manager which wars have a common award today
 * and sizes the award view to match. Each cell then looks up its war's dungeon name and today's
 * award count at creation time.
 */
using System.Collections.Generic;

/// <summary>
/// The chaos war awards: one cell a chaos war with its dungeon and today's common award count.
/// </summary>
public class DlgChaosBattleAward : DlgPanel
{
    public DlgScrollView _awardView;

    /// <summary>
    /// Holds the war tids, in the manager's order; each index matches a cell.
    /// </summary>
    private List<uint> mWarTids = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        setMainRemainLabel();
    }

    public void setMainRemainLabel()
    {
        UEChaorsWarMan man = UEGlobal.GetChaorsWarMan();
        mWarTids.Clear();
        if (man != null)
        {
            // With no manager, the list stays empty and no cells are made.
            mWarTids.AddRange(man.GetTodayCommonAwardWars());
        }
        if (_awardView != null)
        {
            _awardView.Init(mWarTids.Count, OnAwardCellCreate);
            _awardView.UpdateView();
        }
    }

    private void OnAwardCellCreate(DlgGridCell cell, int index)
    {
        UEChaorsWarMan man = UEGlobal.GetChaorsWarMan();
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel count = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            // The name includes the difficulty taken from the war's dungeon config. It is empty
            // when there is no dungeon object.
            name.text = dungeon != null ? dungeon.GetNameWithDiffculty(UEDataUtil.GetDungeonConfig(mWarTids[index])) : string.Empty;
        }
        if (count != null)
        {
            // The count is read fresh for each cell, not cached with the tid.
            count.text = man != null ? man.GetTodayCommonAward(mWarTids[index]).ToString() : string.Empty;
        }
    }
}
