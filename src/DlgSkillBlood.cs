public class DlgSkillBlood : DlgPanel
{
    public void PlayUpgradeEffect(ushort skill_id)
    {
    }

    public void UpdateShow()
    {
    }
}
