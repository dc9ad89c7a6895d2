/// <summary>
/// A DATA_BASE record holding a single float array, ratio_addon.
/// </summary>
public class ENHANCE_ADDON_CONFIG : DATA_BASE
{
    public float[] ratio_addon;
}
