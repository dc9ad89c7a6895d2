/*
 * Shows the dungeon list and whether the host is signed up for a team dungeon. OnShow flattens the
 * grouped lists from UIDataUtil into one list whose order gives the cell indexes, builds the
 * scroll view from it, then sets the sign-up mark. Cells are looked up either by selection, which
 * the register button uses, or by template id.
 */
using System.Collections.Generic;

/// <summary>
/// The dungeons: the host's vital, one cell a dungeon of the dungeon table (see DlgDungeonCell)
/// and a mark while the host is signed up for any team dungeon.
/// </summary>
public class DlgDungeon : DlgPanel
{
    public UILabel _vitalLabel;
    public DlgScrollView _dungeonView;
    public UISprite _registerFlag;
    public DlgButton _registerButton;

    private List<UIDataDungeon> mDungeons = new List<UIDataDungeon>();

    public override void OnInit()
    {
        base.OnInit();
        if (_registerButton != null)
        {
            _registerButton.SetOnClickCallback(OnRegisterClick);
        }
    }

    // The selected dungeon's team dungeon is signed up for on the team platform.
    private void OnRegisterClick()
    {
        DlgDungeonCell cell = GetCurrentSelectCell();
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (cell != null && cell.Data != null && man != null)
        {
            // The sign-up uses the cell's mp_id, never its sp_id.
            man.DoRegister((uint)cell.Data.mp_id);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Cleared first, so showing the panel again does not append the groups a second time.
        mDungeons.Clear();
        List<List<UIDataDungeon>> groups = UIDataUtil.GetLstDungeons();
        for (int i = 0; i < groups.Count; i++)
        {
            mDungeons.AddRange(groups[i]);
        }
        if (_dungeonView != null)
        {
            _dungeonView.Init(mDungeons.Count, OnDungeonCellCreate);
            _dungeonView.UpdateView();
        }
        CheckRegisterFlag();
    }

    public void CheckRegisterFlag()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (_registerFlag != null)
        {
            // The mark stands for a sign-up to any team instance, not just the selected dungeon.
            _registerFlag.gameObject.SetActive(man != null && man.IsHaveRegistType(UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE));
        }
    }

    public DlgDungeonCell GetCurrentSelectCell()
    {
        return _dungeonView != null ? _dungeonView.GetSelectedCell() as DlgDungeonCell : null;
    }

    public DlgDungeonCell GetDungeonCell(uint tid)
    {
        if (_dungeonView == null)
        {
            return null;
        }
        List<DlgGridCell> cells = _dungeonView.GetCellList();
        for (int i = 0; i < cells.Count; i++)
        {
            DlgDungeonCell cell = cells[i] as DlgDungeonCell;
            // Either id matches, so one cell answers for both ids. The first matching cell in list
            // order wins, and null comes back when nothing matches or the view is missing.
            if (cell != null && cell.Data != null && (cell.Data.mp_id == tid || cell.Data.sp_id == tid))
            {
                return cell;
            }
        }
        return null;
    }

    private void OnDungeonCellCreate(DlgGridCell cell, int index)
    {
        DlgDungeonCell dungeonCell = cell as DlgDungeonCell;
        if (dungeonCell != null)
        {
            dungeonCell.SetData(mDungeons[index]);
        }
    }
}
