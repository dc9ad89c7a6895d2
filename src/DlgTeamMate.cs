using System.Collections.Generic;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's team: its members' names and levels and its leader's mark; invite opens the players
/// nearby, leave takes the host out of it, and its leader hands it to the member chosen. It follows
/// the team the team manager keeps.
/// </summary>
public class DlgTeamMate : DlgPanel
{
    public DlgScrollView _memberView;
    public DlgButton InviteBtn;
    public DlgButton LeaveBtn;
    public DlgButton AbdicateBtn;

    private List<TeamMember> mMembers = new List<TeamMember>();
    private long mLeaderId;
    private long mChosen;

    public override void OnInit()
    {
        base.OnInit();
        InviteBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgTeamNearPlayer>(false); });
        LeaveBtn.SetOnClickCallback(UEC2SDlv.TeamLeave);
        AbdicateBtn.SetOnClickCallback(delegate() { UEC2SDlv.TeamAbdicate(mChosen); });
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
        if ((team == null ? 0 : team.memberList.Count) != mMembers.Count || (team != null && team.GetLeaderId() != mLeaderId))
        {
            UpdateView();
        }
    }

    public void UpdateView()
    {
        UETeam team = UEGlobal.GetHostPlayer() == null ? null : UEGlobal.GetHostPlayer().Team;
        mMembers = team == null ? new List<TeamMember>() : new List<TeamMember>(team.memberList);
        mLeaderId = team == null ? 0 : team.GetLeaderId();
        _memberView.Init(mMembers.Count, OnMemberCellCreate, delegate(DlgGridCell cell, int index) { mChosen = mMembers[index].roleid; });
        _memberView.UpdateView();
        LeaveBtn.Show(team != null);
        AbdicateBtn.Show(team != null && mLeaderId == UEGlobal.GetHostPlayerID());
    }

    private void OnMemberCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = mMembers[index].name.getString("UNICODE");
        cell.GetCellComponent<UILabel>(1).text = mMembers[index].level.ToString();
        cell.GetCellComponent<UISprite>(2).gameObject.SetActive(mMembers[index].roleid == mLeaderId);
    }
}
