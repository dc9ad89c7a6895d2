public class DlgSkillSequence : DlgChild
{
    public void ShowSkillSeq(UEShortcutSkill shortcutSkl, int skill)
    {
    }

    public void StopSkill(int idSkill)
    {
    }
}
