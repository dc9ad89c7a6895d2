/// <summary>
/// A DATA_BASE record holding six float arrays of per-property points.
/// </summary>
public class EQUIPMENT_PROPERTY_RANDOM_CONFIG : DATA_BASE
{
    public float[] dmg_var_point;
    public float[] dmg_max_point;
    public float[] def_point;
    public float[] hp_point;
    public float[] hit_point;
    public float[] jouk_point;
}
