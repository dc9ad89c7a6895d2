/*
 * Shows the members of a found platform match and sends the host's answer, through a manager that
 * each subclass supplies with GetPlatformMan. RefreshMemberState copies the match's member list
 * into mMembers and rebuilds the view from it, and each cell reads mMembers and asks the manager
 * whether that member has accepted. RefreshBtnState hides the accept button once the host has
 * accepted. Accepting and refusing both go through AnswerMatch; refusing also closes the dialog
 * through the base back button.
 */
using System.Collections.Generic;

/// <summary>
/// A match found on a team platform: one cell a member with his name, level and a mark once he
/// has accepted. The accept button agrees to enter and goes once the host has accepted; the back
/// button refuses.
/// </summary>
public abstract class DlgPlatformMatch : DlgPanel
{
    public DlgScrollView _memberView;
    public DlgButton _acceptButton;

    /// <summary>
    /// Cells index this copy rather than the live match info, so the view size and the cells agree
    /// until the next RefreshMemberState.
    /// </summary>
    private List<LANRAREL.Rpcdata.PlatformMemberInfo> mMembers = new List<LANRAREL.Rpcdata.PlatformMemberInfo>();

    protected abstract UETeamPlatformBaseMan GetPlatformMan();

    public override void OnInit()
    {
        base.OnInit();
        if (_acceptButton != null)
        {
            _acceptButton.SetOnClickCallback(OnAcceptClick);
        }
    }

    protected LANRAREL.PlatformTeamInvite GetMatch()
    {
        UETeamPlatformBaseMan man = GetPlatformMan();
        return man != null ? man.MatchOkInfo : null;
    }

    public void RefreshMemberState()
    {
        LANRAREL.PlatformTeamInvite invite = GetMatch();
        mMembers.Clear();
        // The loop condition also covers a missing match or member list, which leaves mMembers
        // empty and the view with zero cells.
        for (int i = 0; invite != null && invite.member_list != null && i < invite.member_list.Count; i++)
        {
            mMembers.Add(invite.member_list[i]);
        }
        if (_memberView != null)
        {
            _memberView.Init(mMembers.Count, OnMemberCellCreate);
            _memberView.UpdateView();
        }
    }

    public void RefreshBtnState()
    {
        if (_acceptButton != null)
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            // Without a host player the button stays shown.
            _acceptButton.gameObject.SetActive(host == null || !HasAccepted(host.CID));
        }
    }

    private bool HasAccepted(long roleid)
    {
        UETeamPlatformBaseMan man = GetPlatformMan();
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
            // The mark is read from the manager when the cell is built, so it changes only when
            // the cells are rebuilt.
            accepted.gameObject.SetActive(HasAccepted(member.roleid));
        }
    }

    private void OnAcceptClick()
    {
        UETeamPlatformBaseMan man = GetPlatformMan();
        if (man != null)
        {
            man.AnswerMatch(true);
        }
    }

    protected override void BackButtonOnClick()
    {
        UETeamPlatformBaseMan man = GetPlatformMan();
        if (man != null)
        {
            man.AnswerMatch(false);
        }
        // The refusal is sent before the base closes and destroys the dialog.
        base.BackButtonOnClick();
    }
}
