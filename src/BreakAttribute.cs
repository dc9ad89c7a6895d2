using System.Collections.Generic;

/// <summary>
/// The props a stage of a mount (or horcrux) adds, open once the current stage reaches it.
/// </summary>
public class BreakAttribute
{
    public List<AddonProp> Addons = new List<AddonProp>();
    public int Stage;
    public int OpenStage;

    public bool IsOpen()
    {
        return Stage >= OpenStage;
    }

    public int GetFightPower()
    {
        int power = 0;
        for (int i = 0; i < Addons.Count; i++)
        {
            power += Addons[i].GetPower();
        }
        return power;
    }

    public string GetStageDesc()
    {
        return string.Format(UEGlobal.GetString("BREAK_STAGE_DESC"), OpenStage);
    }
}
