public class DlgSkillPerfusion : DlgPanel
{
    public void OnBloodPerfusionCmd(UEGSS2CBloodPerfusionInfo msg)
    {
    }
}
