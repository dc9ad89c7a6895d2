using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// The rights of the host's league: one cell each caste with the caste's name and its rights, and a
/// button each right that gives it to the caste or takes it away; the save button asks the server
/// for the rights as they stand.
/// </summary>
public class DlgLeaguePower : DlgPanel
{
    public DlgScrollView _rightsView;
    public DlgButton _saveButton;

    private static readonly LEAGUE_RIGHTS[] RIGHTS = { LEAGUE_RIGHTS.RIGHT_INVITE, LEAGUE_RIGHTS.RIGHT_COMMISSION, LEAGUE_RIGHTS.RIGHT_EXPEL };

    private LeagueInfo mLeagueInfo;
    private RpcDataVector<LeagueRightsInfo> mRights = new RpcDataVector<LeagueRightsInfo>();

    public override void OnInit()
    {
        base.OnInit();
        _saveButton.SetOnClickCallback(delegate() { UEC2SDlv.LeaguePrivilege(mRights); });
    }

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
        mRights = mLeagueInfo == null || mLeagueInfo.rights == null ? new RpcDataVector<LeagueRightsInfo>() : (RpcDataVector<LeagueRightsInfo>)mLeagueInfo.rights.Clone();
        UpdateView();
    }

    private void UpdateView()
    {
        if (_rightsView != null)
        {
            _rightsView.Init(mRights.Count, OnRightsCellCreate);
            _rightsView.UpdateView();
        }
    }

    private void OnRightsCellCreate(DlgGridCell cell, int index)
    {
        LeagueRightsInfo rights = mRights[index];
        UILabel caste = cell.GetCellComponent<UILabel>(0);
        UILabel value = cell.GetCellComponent<UILabel>(1);
        if (caste != null)
        {
            caste.text = UELeagueUtils.GetCasteName(rights.caste);
        }
        string names = string.Empty;
        for (int i = 0; i < RIGHTS.Length; i++)
        {
            LEAGUE_RIGHTS right = RIGHTS[i];
            if ((rights.rights & (long)right) != 0)
            {
                names += (names.Length > 0 ? ", " : string.Empty) + UEGlobal.GetString("LEAGUE_RIGHT_" + (int)right);
            }
            cell.GetCellComponent<DlgButton>(2 + i).SetOnClickCallback(delegate() { OnRightClick(rights, right); });
        }
        if (value != null)
        {
            value.text = names.Length > 0 ? names : UEGlobal.GetString("LEAGUE_RIGHT_0");
        }
    }

    // The caste's right is given or taken away, until saved.
    private void OnRightClick(LeagueRightsInfo rights, LEAGUE_RIGHTS right)
    {
        rights.rights ^= (long)right;
        UpdateView();
    }
}
