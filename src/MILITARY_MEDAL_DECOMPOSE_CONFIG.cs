/// <summary>
/// Config data listing, as an array, meritorious amounts for medal decomposition.
/// </summary>
public class MILITARY_MEDAL_DECOMPOSE_CONFIG : DATA_BASE
{
    public int[] decompose_meritorious;
}
