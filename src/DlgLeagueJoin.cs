/// <summary>
/// Joining a league: one page of the leagues (name, chairman, level, members), the page buttons ask
/// the server for the page before or after, and the apply button asks to join the chosen league.
/// </summary>
public class DlgLeagueJoin : DlgPanel
{
    public DlgScrollView _leagueView;
    public UILabel _pageLabel;
    public DlgButton _prevButton;
    public DlgButton _nextButton;
    public DlgButton _applyButton;

    /// <summary>
    /// Set by Init and read both by cell creation and by OnApplyClick; it is null until Init runs.
    /// </summary>
    private LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo> mLeagues;
    /// <summary>
    /// Zero-based page from the server. It is unsigned, so OnPrevClick checks that it is above 0
    /// before subtracting.
    /// </summary>
    private uint mPageNum;
    private uint mPageTotal;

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
        if (_applyButton != null)
        {
            _applyButton.SetOnClickCallback(OnApplyClick);
        }
    }

    public void Init(LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo> leagues, uint pageNum, uint pageTotal)
    {
        mLeagues = leagues;
        mPageNum = pageNum;
        mPageTotal = pageTotal;
        if (_leagueView != null)
        {
            // A null list shows zero cells, so OnLeagueCellCreate is never called with it.
            _leagueView.Init(leagues == null ? 0 : leagues.Count, OnLeagueCellCreate);
            _leagueView.UpdateView();
            // Clears the selection, so apply does nothing until a league is picked.
            _leagueView.SelectCell(-1, false);
        }
        if (_pageLabel != null)
        {
            // For example, pageNum 0 with pageTotal 5 shows "1/5".
            _pageLabel.text = (pageNum + 1) + "/" + pageTotal;
        }
    }

    private void OnLeagueCellCreate(DlgGridCell cell, int index)
    {
        LANRAREL.Rpcdata.LeagueBasicInfo league = mLeagues[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel chairman = cell.GetCellComponent<UILabel>(1);
        UILabel level = cell.GetCellComponent<UILabel>(2);
        UILabel members = cell.GetCellComponent<UILabel>(3);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(league.league_name);
        }
        if (chairman != null)
        {
            chairman.text = UEDataUtil.UnmarshalString(league.chairman_name);
        }
        if (level != null)
        {
            level.text = league.level.ToString();
        }
        if (members != null)
        {
            members.text = league.member_num.ToString();
        }
    }

    private void OnPrevClick()
    {
        // Without this guard, 0 - 1 on a uint would wrap around to a huge page number.
        if (mPageNum > 0)
        {
            UEC2SDlv.GetLeaguesList(mPageNum - 1);
        }
    }

    private void OnNextClick()
    {
        // For example, page 4 of 5 gives 5 < 5, which is false, so nothing is requested.
        if (mPageNum + 1 < mPageTotal)
        {
            UEC2SDlv.GetLeaguesList(mPageNum + 1);
        }
    }

    private void OnApplyClick()
    {
        // Sends a request only when a cell is selected.
        if (_leagueView == null || _leagueView.GetSelectedCell() == null)
        {
            return;
        }
        // The selected index picks the league out of the list Init stored.
        UEC2SDlv.ApplyJoinLeague(mLeagues[_leagueView.CurSelectlIndex].league_id);
    }
}
