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
}
