/// <summary>
/// A DATA_BASE record holding a single int array, level_limit.
/// </summary>
public class ENHANCE_LEVEL_LIMIT_CONFIG : DATA_BASE
{
    public int[] level_limit;
}
