public class DlgSkillPassive : DlgPanel
{
    public void PlayUpgradeEffect(ushort skill_id)
    {
    }

    public void UpdateShow()
    {
    }
}
