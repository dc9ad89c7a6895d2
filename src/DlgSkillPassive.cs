/// <summary>
/// The host's passive skills, one cell a skill with its name and level; the skill just learnt is
/// selected and the upgrade effect plays.
/// </summary>
public class DlgSkillPassive : DlgSkillLevelList
{
    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

    public void UpdateShow()
    {
        ShowSkills(UEGlobal.GetPassiveSkillMan());
    }
}
