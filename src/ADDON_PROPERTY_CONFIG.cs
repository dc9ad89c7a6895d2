/// <summary>
/// Config record that adds one integer addon type to DATA_BASE.
/// </summary>
public class ADDON_PROPERTY_CONFIG : DATA_BASE
{
    public int addon_type;
}
