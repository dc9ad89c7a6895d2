/// <summary>
/// Indoor config: home type, landmark mask and default template ids for ceiling, door, fireplace,
/// floot, light, wall and window.
/// </summary>
public class INDOOR_CONFIG : DATA_BASE
{
    public int home_type;
    public int landmark_mask;
    public int default_ceiling_tid;
    public int default_door_tid;
    public int default_fireplace_tid;
    public int default_floot_tid;
    public int default_light_tid;
    public int default_wall_tid;
    public int default_window_tid;
}
