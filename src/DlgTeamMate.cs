using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's team: its members' names and levels; invite opens the players nearby, leave takes
/// the host out of it. It follows the team the team manager keeps.
/// </summary>
public class DlgTeamMate : DlgPanel
{
    public DlgScrollView _memberView;
    public DlgButton InviteBtn;
    public DlgButton LeaveBtn;

    private List<TeamMember> mMembers = new List<TeamMember>();

    public override void OnInit()
    {
        base.OnInit();
        InviteBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgTeamNearPlayer>(false); });
        LeaveBtn.SetOnClickCallback(UEC2SDlv.TeamLeave);
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();
        UETeam team = UEGlobal.GetHostPlayer() == null ? null : UEGlobal.GetHostPlayer().Team;
        if ((team == null ? 0 : team.memberList.Count) != mMembers.Count)
        {
            UpdateView();
        }
    }

    public void UpdateView()
    {
        UETeam team = UEGlobal.GetHostPlayer() == null ? null : UEGlobal.GetHostPlayer().Team;
        mMembers = team == null ? new List<TeamMember>() : new List<TeamMember>(team.memberList);
        _memberView.Init(mMembers.Count, OnMemberCellCreate);
        _memberView.UpdateView();
        LeaveBtn.Show(team != null);
    }

    private void OnMemberCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = mMembers[index].name.getString("UNICODE");
        cell.GetCellComponent<UILabel>(1).text = mMembers[index].level.ToString();
    }
}
