/// <summary>
/// Config data with a single int array, clear_times_cost_vital.
/// </summary>
public class FATIGUE_CONFIG : DATA_BASE
{
    public int[] clear_times_cost_vital;
}
