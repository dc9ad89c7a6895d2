using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league's members, one page at a time: one cell a member with his name, level, caste and
/// contribution; the page buttons ask the server for the page before or after.
/// </summary>
public class DlgLeagueMember : DlgPanel
{
    public DlgScrollView _memberView;
    public UILabel _pageLabel;
    public DlgButton _prevButton;
    public DlgButton _nextButton;
    public GameObject _impeachMark;

    private List<LANRAREL.Rpcdata.LeagueMemberInfo> mMembers = new List<LANRAREL.Rpcdata.LeagueMemberInfo>();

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

    public int Page;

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
            _memberView.Init(mMembers.Count, OnMemberCellCreate);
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
            caste.text = ((LEAGUE_CASTES)member.caste).ToString();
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
