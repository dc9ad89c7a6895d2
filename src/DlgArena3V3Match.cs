using System.Collections.Generic;

/// <summary>
/// A 3V3 arena match found: one cell a member with his name, level and a mark once he is ready;
/// the accept button agrees to enter, the back button refuses.
/// </summary>
public class DlgArena3V3Match : DlgPanel
{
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
        UpdataReadyInfo();
    }

    private void OnAcceptClick()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        if (man != null)
        {
            man.AnswerMatch(true);
        }
    }

    protected override void BackButtonOnClick()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        if (man != null)
        {
            man.AnswerMatch(false);
        }
        base.BackButtonOnClick();
    }

    public void UpdataReadyInfo()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        LANRAREL.PlatformTeamInvite invite = man != null ? man.MatchOkInfo : null;
        mMembers.Clear();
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

    private bool IsReady(long roleid)
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        return man != null && man.HasAccepted(roleid);
    }

    private void OnMemberCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.PlatformMemberInfo member = mMembers[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UISprite ready = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(member.name);
        }
        if (level != null)
        {
            level.text = member.level.ToString();
        }
        if (ready != null)
        {
            ready.gameObject.SetActive(IsReady(member.roleid));
        }
    }
}
