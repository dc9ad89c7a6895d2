/// <summary>
/// Whether a cultivation the host has can take its next step now (the red points ask).
/// </summary>
public static class UECommonCultivateUtil
{
    public static bool GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType type, long id, int displayType)
    {
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man == null)
            return false;
        UECultivateInfo info = man.GetCultivateInfo(type, id);
        return info.Unlocked && info.CheckUpgrade();
    }

    /// <summary>
    /// Some cultivation of the storage that the host has unlocked can take its next step now.
    /// </summary>
    public static bool HaveCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType type)
    {
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man == null)
            return false;
        foreach (UECultivateInfo info in man.GetCultivateInfos(type))
        {
            if (info.Unlocked && info.CheckUpgrade())
                return true;
        }
        return false;
    }
}
