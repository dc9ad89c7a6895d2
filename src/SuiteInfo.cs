using System.Collections.Generic;

/// <summary>
/// One step of a suite: the props it adds once SoulNum souls of the suite are inlaid.
/// </summary>
public class SuiteInfo
{
    public int SoulNum;
    public List<AddonProp> addonLst = new List<AddonProp>();
}
