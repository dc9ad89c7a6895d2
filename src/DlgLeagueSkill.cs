/// <summary>
/// The host's league skills, one cell a skill with its name and level; the skill just learnt is
/// selected and the upgrade effect plays. The welfare button, grey while no league award waits,
/// opens the league welfare.
/// </summary>
public class DlgLeagueSkill : DlgSkillLevelList
{
    public DlgButton GetLeagueWelfareBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (GetLeagueWelfareBtn != null)
        {
            GetLeagueWelfareBtn.SetOnClickCallback(OnWelfareClick);
        }
    }

    private void OnWelfareClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueWelfare>(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow(true);
    }

    public void UpdateShow(bool welfareChanged)
    {
        UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
        ShowSkills(man);
        if (welfareChanged && GetLeagueWelfareBtn != null)
        {
            GetLeagueWelfareBtn.SetGray(man == null || !man.CanGetLeagueAward());
        }
    }
}
