/// <summary>
/// Horcrux config holding a single value, maxStage, the highest stage.
/// </summary>
public class HORCRUX_CONFIG : DATA_BASE
{
    public int maxStage;
}
