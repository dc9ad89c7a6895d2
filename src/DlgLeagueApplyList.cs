/*
 * Copies the host league's applications into a local list, shows them in a scroll view, and turns
 * button clicks into audit, paging and auto-join requests. SetData must run before the buttons
 * mean anything, since Audit reads the list by the view's selected index. Page changes only when
 * SetData runs again, so the page buttons ask for a page and leave Page as it is.
 */
using System.Collections.Generic;

/// <summary>
/// Those who ask to join the league, one page at a time: one cell each with name, level and fight
/// value; the chosen one is let in or refused, all are refused at once, and the page buttons ask for
/// the page before or after. The level typed is the lowest that joins at once (none: no one does).
/// </summary>
public class DlgLeagueApplyList : DlgPanel
{
    public DlgScrollView _applyView;
    public UILabel _pageLabel;
    public DlgButton _agreeButton;
    public DlgButton _refuseButton;
    public DlgButton _prevButton;
    public DlgButton _nextButton;
    public DlgButton _refuseAllButton;
    public UIInput _autoJoinInput;
    public DlgButton _autoJoinButton;

    /// <summary>
    /// Filled only by SetData. Cell indexes and the selected index both point into it, so it has to
    /// match the count the view was given.
    /// </summary>
    private List<LANRAREL.Rpcdata.LeagueApplyInfo> mApplies = new List<LANRAREL.Rpcdata.LeagueApplyInfo>();
    /// <summary>
    /// Zero-based and copied from ApplyPageNow; the label shows it plus one.
    /// </summary>
    public int Page;

    public override void OnInit()
    {
        base.OnInit();

        if (_agreeButton != null)
        {
            _agreeButton.SetOnClickCallback(OnAgreeClick);
        }
        if (_refuseButton != null)
        {
            _refuseButton.SetOnClickCallback(OnRefuseClick);
        }
        if (_prevButton != null)
        {
            _prevButton.SetOnClickCallback(OnPrevClick);
        }
        if (_nextButton != null)
        {
            _nextButton.SetOnClickCallback(OnNextClick);
        }
        if (_refuseAllButton != null)
        {
            // Sent at once, with no selection or confirmation.
            _refuseAllButton.SetOnClickCallback(UEC2SDlv.LeagueRefuseAllApply);
        }
        if (_autoJoinButton != null)
        {
            _autoJoinButton.SetOnClickCallback(OnAutoJoinClick);
        }
    }

    /// <summary>
    /// When the input is missing, nothing is sent.
    /// </summary>
    private void OnAutoJoinClick()
    {
        byte level;
        if (_autoJoinInput != null)
        {
            // If the parse fails, level stays 0. For example, "" or "abc" or "300" (too big for a
            // byte) gives 0, so the switch goes out as 0 and turns auto-join off; "25" sends level
            // 25 with switch 1.
            byte.TryParse(_autoJoinInput.value, out level);
            UEC2SDlv.LeagueAutoJoinLevelSet(level, (byte)(level > 0 ? 1 : 0));
        }
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        // Cleared before the league check, so with no league no old entries stay behind.
        mApplies.Clear();
        if (league == null)
        {
            return;
        }
        // Entries that are not LeagueApplyInfo are skipped by the as-cast.
        foreach (LANRAREL.Common.MarshalData data in league.GetDetail().GetApplies())
        {
            LANRAREL.Rpcdata.LeagueApplyInfo apply = data as LANRAREL.Rpcdata.LeagueApplyInfo;
            if (apply != null)
            {
                mApplies.Add(apply);
            }
        }
        Page = (int)league.ApplyPageNow;
        if (_applyView != null)
        {
            _applyView.Init(mApplies.Count, OnApplyCellCreate);
            _applyView.UpdateView();
            // Clears the selection, so Audit does nothing until a new applicant is picked.
            _applyView.SelectCell(-1, false);
        }
        if (_pageLabel != null)
        {
            // For example, Page 0 of 3 pages shows "1/3".
            _pageLabel.text = (Page + 1) + "/" + league.ApplyPageTotal;
        }
        LANRAREL.Rpcdata.LeagueInfo info = league.GetDetail().GetLeagueInfo();
        if (_autoJoinInput != null && info != null)
        {
            // This is the reverse of OnAutoJoinClick: with the switch off the box is empty, and
            // with it on the box shows the minimum level.
            _autoJoinInput.value = info.auto_join_switch != 0 ? info.auto_join_level_min.ToString() : string.Empty;
        }
    }

    private void OnApplyCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.LeagueApplyInfo apply = mApplies[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UILabel fight = cell.GetCellComponent<UILabel>(2);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(apply.name);
        }
        if (level != null)
        {
            level.text = apply.level.ToString();
        }
        if (fight != null)
        {
            fight.text = apply.fight_value.ToString();
        }
    }

    private void Audit(bool agree)
    {
        // -1 when there is no view. The range check also stops a selection left over from an
        // older, longer list.
        int index = _applyView != null ? _applyView.CurSelectlIndex : -1;
        if (index >= 0 && index < mApplies.Count)
        {
            UEC2SDlv.LeagueAuditApply(mApplies[index].roleid, agree);
        }
    }

    private void OnAgreeClick()
    {
        Audit(true);
    }

    private void OnRefuseClick()
    {
        Audit(false);
    }

    private void OnPrevClick()
    {
        // Stops at page 0, so no request goes out for page -1.
        if (Page > 0)
        {
            UEGlobal.GetLeagueMan().RequestLeagueApplyList(Page - 1);
        }
    }

    private void OnNextClick()
    {
        UELeague league = UEGlobal.GetHostLeague();
        // For example, Page 2 with 3 pages in total gives 3 < 3, which is false, so nothing is
        // requested.
        if (league != null && Page + 1 < league.ApplyPageTotal)
        {
            UEGlobal.GetLeagueMan().RequestLeagueApplyList(Page + 1);
        }
    }
}
