using UnityEngine;

/// <summary>
/// The host's league: its name, level and announcement, as the server last sent them; its
/// information button opens the league information window. The chairman's buttons set the typed
/// announcement, raise the level, dismiss the league and take the dismissal back; the accuse button
/// shows while the league lets the host impeach its absent chairman.
/// </summary>
public class DlgLeague : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _announceLabel;
    public UILabel _levelLabel;
    public GameObject _impeachMark;
    public DlgButton _applyButton;
    public DlgButton _infoButton;
    public UIInput _announceInput;
    public DlgButton _announceButton;
    public DlgButton _levelUpButton;
    public DlgButton _dismissButton;
    public DlgButton _recoverButton;
    public DlgButton _accuseButton;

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
        if (_announceButton != null)
        {
            _announceButton.SetOnClickCallback(OnAnnounceClick);
        }
        if (_levelUpButton != null)
        {
            _levelUpButton.SetOnClickCallback(UEC2SDlv.LeagueLevelUp);
        }
        if (_dismissButton != null)
        {
            _dismissButton.SetOnClickCallback(UEC2SDlv.DismissLeague);
        }
        if (_recoverButton != null)
        {
            _recoverButton.SetOnClickCallback(UEC2SDlv.RecoverLeague);
        }
        if (_accuseButton != null)
        {
            _accuseButton.SetOnClickCallback(UEC2SDlv.ApplyLeagueAccuse);
        }
    }

    // Whether the chairman may be impeached, and whether he is, is asked each time the league shows.
    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetLeagueAccuseInfo();
    }

    private void OnAnnounceClick()
    {
        if (_announceInput != null)
        {
            UEC2SDlv.RequestLeagueAnnouce(_announceInput.value);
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
        if (_accuseButton != null)
        {
            _accuseButton.gameObject.SetActive(p.can_impeach != 0);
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
