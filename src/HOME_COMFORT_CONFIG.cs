/// <summary>
/// Home comfort config: an array of ComfortConfig, a nested class declaring no fields.
/// </summary>
public class HOME_COMFORT_CONFIG : DATA_BASE
{
    public ComfortConfig[] mconfig;

    public class ComfortConfig
    {
    }
}
