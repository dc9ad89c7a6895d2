/// <summary>
/// Config data with arrays of addon prop increases and the meritorious amounts needed.
/// </summary>
public class MILITARY_MEDAL_UPGRADE_CONFIG : DATA_BASE
{
    public float[] addon_prop_add;
    public int[] need_meritorious;
}
