/// <summary>
/// Config record that adds a description text value and a fight power to DATA_BASE.
/// </summary>
public class ADDON_PACKAGE_CONFIG : DATA_BASE
{
    public uint desc_text;
    public int fight_power;
}
