/// <summary>
/// A DATA_BASE record pairing a suite's equip part ids with its active addon ids.
/// </summary>
public class SUITE_CONFIG : DATA_BASE
{
    public uint[] equip_parts;
    public uint[] active_addon_id;
}
