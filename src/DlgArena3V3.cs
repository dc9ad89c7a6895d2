/// <summary>
/// The 3V3 arena: the host's rank, his wins and losses of the day and of the week, the resets he
/// made, and a mark while he is signed up.
/// </summary>
public class DlgArena3V3 : DlgPanel
{
    public UISprite _registeredSprite;
    /// <summary>
    /// This and the five labels after it each show one UEArenaMan value as decimal text.
    /// </summary>
    public UILabel _rankLabel;
    public UILabel _todayWinLabel;
    public UILabel _todayFailLabel;
    public UILabel _weekWinLabel;
    public UILabel _weekFailLabel;
    public UILabel _resetTimesLabel;
    public DlgButton _registerButton;

    public override void OnInit()
    {
        base.OnInit();
        // The click handler is attached once, at init, and is not attached again on later shows.
        if (_registerButton != null)
        {
            _registerButton.SetOnClickCallback(OnRegisterClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
        UpdateArenaInfo();
        // The labels are first drawn from the values the arena manager holds right now, and
        // GetArenaInfo is called only after that.
        UEC2SDlv.GetArenaInfo();
    }

    private void OnRegisterClick()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        if (man != null)
        {
            // Registration uses ARENA3V3_INSTANCEID, and the mark is not touched here, so
            // RefreshRegisterState must run again for it to change.
            man.DoRegister(UEArenaMan.ARENA3V3_INSTANCEID);
        }
    }

    public void RefreshRegisterState()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        if (_registeredSprite != null)
        {
            // The mark follows GetArenaState as a whole and shows for any state other than
            // UnRegister.
            _registeredSprite.gameObject.SetActive(man != null && man.GetArenaState() != TeamPlatform_STATE.UnRegister);
        }
    }

    public void UpdateArenaInfo()
    {
        UEArenaMan man = UEGlobal.GetArenaMan();
        // With no arena manager, every label keeps its previous text.
        if (man == null)
        {
            return;
        }
        if (_rankLabel != null)
        {
            _rankLabel.text = man.MyRank.ToString();
        }
        if (_todayWinLabel != null)
        {
            _todayWinLabel.text = man.TodayWinNum.ToString();
        }
        if (_todayFailLabel != null)
        {
            _todayFailLabel.text = man.TodayFailNum.ToString();
        }
        if (_weekWinLabel != null)
        {
            _weekWinLabel.text = man.WeekWinNum.ToString();
        }
        if (_weekFailLabel != null)
        {
            _weekFailLabel.text = man.WeekFailNum.ToString();
        }
        if (_resetTimesLabel != null)
        {
            _resetTimesLabel.text = man.ResetTimes.ToString();
        }
    }
}
