using System.Collections.Generic;

/// <summary>
/// The players in the host's sight, one cell each with name and level; the one chosen is invited
/// to the host's team, or to his league while the league's member window asked for it, or asked
/// through his team's leader to let the host in.
/// </summary>
public class DlgTeamNearPlayer : DlgPanel
{
    public DlgScrollView _playerView;
    public DlgButton InviteBtn;
    public DlgButton ApplyBtn;

    private List<UEElsePlayer> mPlayers = new List<UEElsePlayer>();
    private long mChosen;

    public bool ToLeague;

    public override void OnInit()
    {
        base.OnInit();
        InviteBtn.SetOnClickCallback(OnInviteClick);
        ApplyBtn.SetOnClickCallback(delegate() { UEC2SDlv.TeamApply(mChosen); });
    }

    public override void OnHide()
    {
        base.OnHide();
        ToLeague = false;
    }

    private void OnInviteClick()
    {
        if (ToLeague)
        {
            UEC2SDlv.LeagueInvite(mChosen);
        }
        else
        {
            UEC2SDlv.TeamInvite(mChosen);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    protected override void Tick()
    {
        base.Tick();
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        if (playerMan != null && (playerMan.GetPlayerDict().Count != mPlayers.Count || NameChanged()))
        {
            UpdateView();
        }
    }

    // A player shown whose name has come or changed since.
    private bool NameChanged()
    {
        for (int i = 0; i < mPlayers.Count; i++)
        {
            DlgGridCell cell = _playerView.GetCell(i);
            string name = mPlayers[i].Name != null ? mPlayers[i].Name : string.Empty;
            if (cell != null && cell.GetCellComponent<UILabel>(0).text != name)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateView()
    {
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        mPlayers = playerMan == null ? new List<UEElsePlayer>() : new List<UEElsePlayer>(playerMan.GetPlayerDict().Values);
        _playerView.Init(mPlayers.Count, OnPlayerCellCreate, delegate(DlgGridCell cell, int index) { mChosen = mPlayers[index].CID; });
        _playerView.UpdateView();
    }

    private void OnPlayerCellCreate(DlgGridCell cell, int index)
    {
        cell.GetCellComponent<UILabel>(0).text = mPlayers[index].Name;
        cell.GetCellComponent<UILabel>(1).text = mPlayers[index].Level.ToString();
    }
}
