/// <summary>
/// Configuration record derived from DATA_BASE, holding one float array of upgrade ratios.
/// </summary>
public class UPGRADE_EQUIP_CONFIG : DATA_BASE
{
    public float[] all_upgrade_ratio;
}
