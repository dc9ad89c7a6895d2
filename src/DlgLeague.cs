using UnityEngine;

/// <summary>
/// The host's league: its name, level and announcement, as the server last sent them; its
/// information button opens the league information window.
/// </summary>
public class DlgLeague : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _announceLabel;
    public UILabel _levelLabel;
    public GameObject _impeachMark;
    public DlgButton _applyButton;
    public DlgButton _infoButton;

    public override void OnInit()
    {
        base.OnInit();
        if (_applyButton != null)
        {
            _applyButton.SetOnClickCallback(OnApplyClick);
        }
        if (_infoButton != null)
        {
            _infoButton.SetOnClickCallback(OnInfoClick);
        }
    }

    private void OnInfoClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueInfoMain>(false);
    }

    // The league's applications open in their list, its first page asked for.
    private void OnApplyClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueApplyList>(false);
        UEGlobal.GetLeagueMan().RequestLeagueApplyList(0);
    }

    // The mark shows while the chairman is being impeached.
    public void OnAccuseDataRe(LANRAREL.LeagueImpeachApply_Re p)
    {
        if (_impeachMark != null)
        {
            _impeachMark.SetActive(p.impeached != 0);
        }
    }

    public void SetAnnounce(string announce)
    {
        if (_announceLabel != null)
        {
            _announceLabel.text = announce;
        }
    }

    // The host league's name, level and announcement as the league man holds them.
    public void SetData()
    {
        UELeague league = UEGlobal.GetHostLeague();
        if (league == null)
        {
            return;
        }
        SetName(league.GetName());
        SetAnnounce(league.Announce);
        if (_levelLabel != null)
        {
            _levelLabel.text = league.GetLevel().ToString();
        }
    }

    public void SetName(string name)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = name;
        }
    }
}
