/// <summary>
/// The host's blood skills, one cell a skill with its name and level, and his spare skill points;
/// the skill just learnt is selected and the upgrade effect plays.
/// </summary>
public class DlgSkillBlood : DlgSkillLevelList
{
    public UILabel _spareLabel;

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

    public void UpdateShow()
    {
        UESkillBloodMan man = UEGlobal.GetSkillBloodMan();
        ShowSkills(man);
        if (_spareLabel != null)
        {
            _spareLabel.text = man == null ? "0" : man.SpareSkillData.ToString();
        }
    }
}
