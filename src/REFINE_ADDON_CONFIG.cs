/// <summary>
/// Config data for a refine addon: text, prop type, a low-to-high range and a combat value.
/// </summary>
public class REFINE_ADDON_CONFIG : DATA_BASE
{
    public uint desc_text;
    public uint prop_type;
    public int diff;
    public float low;
    public float high;
    public float combat;
}
