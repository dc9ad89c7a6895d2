public class DlgLeagueSkill : DlgPanel
{
    public DlgButton GetLeagueWelfareBtn;

    public void PlayUpgradeEffect(ushort skill_id)
    {
    }

    public void UpdateShow(bool arg0)
    {
    }
}
