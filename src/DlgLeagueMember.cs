using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league's members, one page at a time: one cell a member with his name, level, caste and
/// contribution; the page buttons ask the server for the page before or after. On the member chosen,
/// a caste's cell appoints him to it, and the buttons expel him or hand him the chair; the host
/// resigns his caste, leaves the league, invites a player in sight or opens the castes' rights.
/// </summary>
public class DlgLeagueMember : DlgPanel
{
    public DlgScrollView _memberView;
    public UILabel _pageLabel;
    public DlgButton _prevButton;
    public DlgButton _nextButton;
    public GameObject _impeachMark;
    public DlgScrollView _casteView;
    public DlgButton _expelButton;
    public DlgButton _demiseButton;
    public DlgButton _resignButton;
    public DlgButton _withdrawButton;
    public DlgButton _inviteButton;
    public DlgButton _powerButton;

    private List<LANRAREL.Rpcdata.LeagueMemberInfo> mMembers = new List<LANRAREL.Rpcdata.LeagueMemberInfo>();
    private long mChosen;
    public int Page;

    public override void OnInit()
    {
        base.OnInit();

        if (_prevButton != null)
        {
            _prevButton.SetOnClickCallback(OnPrevClick);
        }
        if (_nextButton != null)
        {
            _nextButton.SetOnClickCallback(OnNextClick);
        }
        _expelButton.SetOnClickCallback(delegate() { UEC2SDlv.LeagueExpel(mChosen); });
        _demiseButton.SetOnClickCallback(delegate() { UEC2SDlv.LeagueDemise(mChosen); });
        _resignButton.SetOnClickCallback(UEC2SDlv.LeagueResign);
        _withdrawButton.SetOnClickCallback(UEC2SDlv.WithdrawLeague);
        _inviteButton.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgTeamNearPlayer>(false).ToLeague = true; });
        _powerButton.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgLeaguePower>(false); });
    }

    // The castes below the chairman's, each a cell that appoints the member chosen to it; whether
    // the chairman is being impeached is asked each time the members show.
    public override void OnShow()
    {
        base.OnShow();
        _casteView.Init((int)LEAGUE_CASTES.CASTE_CHAIRMAN, OnCasteCellCreate, delegate(DlgGridCell cell, int index) { UEC2SDlv.LeagueCommission(mChosen, (byte)index); });
        _casteView.UpdateView();
        UEC2SDlv.GetLeagueAccuseInfo();
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgLeaguePower>();
    }

    private void OnCasteCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = UELeagueUtils.GetCasteName(index);
    }

    // The mark shows while the chairman is being impeached.
    public void OnAccuseDataRe(LANRAREL.LeagueImpeachApply_Re p)
    {
        if (_impeachMark != null)
        {
            _impeachMark.SetActive(p.impeached != 0);
        }
    }

    public void OnCasteChanged(long target_player_id, int caste)
    {
        SetData();
    }

    public void OnMemberChanged(LANRAREL.Rpcdata.LeagueMemberInfo getLeagueMemberInfo)
    {
        SetData();
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        mMembers.Clear();
        if (league == null)
        {
            return;
        }
        foreach (LANRAREL.Common.MarshalData data in league.GetDetail().GetMembers())
        {
            LANRAREL.Rpcdata.LeagueMemberInfo member = data as LANRAREL.Rpcdata.LeagueMemberInfo;
            if (member != null)
            {
                mMembers.Add(member);
            }
        }
        Page = (int)league.MemberPageNow;
        if (_memberView != null)
        {
            _memberView.Init(mMembers.Count, OnMemberCellCreate, delegate(DlgGridCell cell, int index) { mChosen = mMembers[index].roleid; });
            _memberView.UpdateView();
        }
        if (_pageLabel != null)
        {
            _pageLabel.text = (Page + 1) + "/" + league.MemberPageTotal;
        }
    }

    private void OnMemberCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.LeagueMemberInfo member = mMembers[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UILabel caste = cell.GetCellComponent<UILabel>(2);
        UILabel contribution = cell.GetCellComponent<UILabel>(3);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(member.name);
        }
        if (level != null)
        {
            level.text = member.level.ToString();
        }
        if (caste != null)
        {
            caste.text = UELeagueUtils.GetCasteName(member.caste);
        }
        if (contribution != null)
        {
            contribution.text = member.contribution.ToString();
        }
    }

    private void OnPrevClick()
    {
        if (Page > 0)
        {
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(Page - 1);
        }
    }

    private void OnNextClick()
    {
        UELeague league = UEGlobal.GetHostLeague();
        if (league != null && Page + 1 < league.MemberPageTotal)
        {
            UEGlobal.GetLeagueMan().RequestLeagueMemberList(Page + 1);
        }
    }
}
