/// <summary>
/// The league welfare: the caste the host's award is for with the skill items that caste holds,
/// the caste he holds today, and a mark once today's award is taken; the take button asks for it.
/// </summary>
public class DlgLeagueWelfare : DlgPanel
{
    public UILabel _awardCasteLabel;
    public UILabel _itemNumLabel;
    public UILabel _todayCasteLabel;
    public UISprite _receivedMark;
    public DlgButton _takeButton;

    public override void OnInit()
    {
        base.OnInit();
        if (_takeButton != null)
        {
            _takeButton.SetOnClickCallback(OnTakeClick);
        }
    }

    private void OnTakeClick()
    {
        UEC2SCmd.GainLeagueSkillItem();
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UESkillLeagueMan leagueMan = UEGlobal.GetSkillLeagueMan();
        if (leagueMan == null)
        {
            return;
        }
        if (_awardCasteLabel != null)
        {
            _awardCasteLabel.text = UELeagueUtils.GetCasteName((int)leagueMan.GetAwardLeagueCaste);
        }
        if (_itemNumLabel != null)
        {
            _itemNumLabel.text = leagueMan.GetLeagueSkillItemNum(leagueMan.GetAwardLeagueCaste).ToString();
        }
        if (_todayCasteLabel != null)
        {
            _todayCasteLabel.text = UELeagueUtils.GetCasteName((int)leagueMan.GetCurDayLeagueCaste);
        }
        if (_receivedMark != null)
        {
            _receivedMark.gameObject.SetActive(leagueMan.HasGetLeagueAward);
        }
    }
}
