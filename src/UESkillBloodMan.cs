/// <summary>
/// The host's blood skills (passive skills of the bloodline) with their levels, the spare
/// bloodline the server keeps, and the perfusion state, which UESkill holds by skill.
/// </summary>
public class UESkillBloodMan : UEPassiveSkillMan
{
    // The spare bloodline's skills as the server sent them.
    public int SpareSkillData { get; private set; }
    public UEGSS2CBloodPerfusionInfo LastPerfusion { get; private set; }

    public void InitSpareSkill(int data)
    {
        SpareSkillData = data;
    }

    public void InitSkillPerfusion()
    {
        LastPerfusion = null;
    }

    public void OnBloodPerfusionCmd(UEGSS2CBloodPerfusionInfo cmd)
    {
        LastPerfusion = cmd;
    }
}
