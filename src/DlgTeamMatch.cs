using System.Collections.Generic;

/// <summary>
/// A team matched for a dungeon: the dungeon, one cell a member with his name, level and a mark
/// once he has accepted; the accept button agrees to enter and goes once the host has accepted,
/// the back button refuses.
/// </summary>
public class DlgTeamMatch : DlgPanel
{
    public UILabel _dungeonLabel;
    public DlgScrollView _memberView;
    public DlgButton _acceptButton;

    private List<LANRAREL.Rpcdata.PlatformMemberInfo> mMembers = new List<LANRAREL.Rpcdata.PlatformMemberInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (_acceptButton != null)
        {
            _acceptButton.SetOnClickCallback(OnAcceptClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshDungeonInfo();
    }

    private void OnAcceptClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null)
        {
            man.AnswerMatch(true);
        }
    }

    protected override void BackButtonOnClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null)
        {
            man.AnswerMatch(false);
        }
        base.BackButtonOnClick();
    }

    public void RefreshBtnState()
    {
        if (_acceptButton != null)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            _acceptButton.gameObject.SetActive(host == null || !HasAccepted(host.CID));
        }
    }

    public void RefreshDungeonInfo()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        LANRAREL.PlatformTeamInvite invite = man != null ? man.MatchOkInfo : null;
        mMembers.Clear();
        if (invite != null && invite.member_list != null)
        {
            for (int i = 0; i < invite.member_list.Count; i++)
            {
                mMembers.Add(invite.member_list[i]);
            }
        }
        if (_dungeonLabel != null)
        {
            _dungeonLabel.text = invite == null ? string.Empty : UEDataUtil.GetItemName(invite.tid);
        }
        RefreshMemberState();
        RefreshBtnState();
    }

    public void RefreshMemberState()
    {
        if (_memberView != null)
        {
            _memberView.Init(mMembers.Count, OnMemberCellCreate);
            _memberView.UpdateView();
        }
    }

    private bool HasAccepted(long roleid)
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        return man != null && man.HasAccepted(roleid);
    }

    private void OnMemberCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.PlatformMemberInfo member = mMembers[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UISprite accepted = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(member.name);
        }
        if (level != null)
        {
            level.text = member.level.ToString();
        }
        if (accepted != null)
        {
            accepted.gameObject.SetActive(HasAccepted(member.roleid));
        }
    }
}
