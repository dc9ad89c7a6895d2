/// <summary>
/// Battle field config record that adds one integer instance id to DATA_BASE.
/// </summary>
public class BATTLE_FIELD_CONFIG : DATA_BASE
{
    public int instance_id;
}
