/// <summary>
/// Config data holding three float additions: reinforce, gem and refine props.
/// </summary>
public class EQUIP_TRAIN_CONFIG : DATA_BASE
{
    public float reinforce_prop_add;
    public float gem_prop_add;
    public float refine_prop_add;
}
