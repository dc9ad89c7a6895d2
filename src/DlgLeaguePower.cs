using LANRAREL.Rpcdata;

/// <summary>
/// The rights of the host's league: one cell each caste with the caste's name and its rights.
/// </summary>
public class DlgLeaguePower : DlgPanel
{
    public DlgScrollView _rightsView;

    private LeagueInfo mLeagueInfo;

    public override void OnShow()
    {
        base.OnShow();
        SetData();
    }

    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        UELeagueDetail detail = league != null ? league.GetDetail() : null;
        mLeagueInfo = detail != null ? detail.GetLeagueInfo() : null;
        if (_rightsView != null)
        {
            _rightsView.Init(mLeagueInfo == null || mLeagueInfo.rights == null ? 0 : mLeagueInfo.rights.Count, OnRightsCellCreate);
            _rightsView.UpdateView();
        }
    }

    private void OnRightsCellCreate(DlgGridCell cell, int index)
    {
        LeagueRightsInfo rights = mLeagueInfo.rights[index];
        UILabel caste = cell.GetCellComponent<UILabel>(0);
        UILabel value = cell.GetCellComponent<UILabel>(1);
        if (caste != null)
        {
            caste.text = UELeagueUtils.GetCasteName(rights.caste);
        }
        if (value != null)
        {
            value.text = rights.rights.ToString();
        }
    }
}
