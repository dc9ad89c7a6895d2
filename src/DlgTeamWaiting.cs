/*
 * Gathers the sign-up lists of the team dungeon, arena and battle managers, in that order, into
 * one list and shows it in a scroll view. Each row is built from the entry at its own index. The
 * list changes only when UpdateTeamInfo runs, on show or when called from outside, while the
 * waited seconds are computed each time a cell is filled.
 */
using System.Collections.Generic;

/// <summary>
/// The host's sign-ups waiting for a match (team dungeons, arena, battlefield): one cell each with
/// the dungeon and the seconds waited so far.
/// </summary>
public class DlgTeamWaiting : DlgPanel
{
    public DlgScrollView _registerView;

    private List<UETeamPlatformBaseMan.RegisterInfo> mRegisters = new List<UETeamPlatformBaseMan.RegisterInfo>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateTeamInfo();
    }

    public void UpdateTeamInfo()
    {
        mRegisters.Clear();
        AddRegisters(UEGlobal.GetTeamDungeonMan());
        AddRegisters(UEGlobal.GetArenaMan());
        AddRegisters(UEGlobal.GetBattleMan());
        if (_registerView != null)
        {
            _registerView.Init(mRegisters.Count, OnRegisterCellCreate);
            _registerView.UpdateView();
        }
    }

    private void AddRegisters(UETeamPlatformBaseMan man)
    {
        if (man != null)
        {
            mRegisters.AddRange(man.GetRegisterInfoList());
        }
    }

    private void OnRegisterCellCreate(DlgGridCell cell, int index)
    {
        UETeamPlatformBaseMan.RegisterInfo info = mRegisters[index];
        UEDungeon dungeon = UEGlobal.GetDungeon();
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel wait = cell.GetCellComponent<UILabel>(1);
        if (name != null)
        {
            name.text = dungeon != null ? dungeon.GetNameWithDiffculty(UEDataUtil.GetDungeonConfig(info.instanceId)) : string.Empty;
        }
        if (wait != null)
        {
            // The time waited is the current time minus the sign-up's begin time; for example, a
            // begin of 1000 and a current time of 1045 show 45.
            wait.text = (UETimeUtil.GetTime() - info.BeginTime).ToString();
        }
    }
}
