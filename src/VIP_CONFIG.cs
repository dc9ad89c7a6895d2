/// <summary>
/// VIP configuration: for each entry of level_conf, reward ratios, a fatigue-clear limit and a
/// portrait path.
/// </summary>
public class VIP_CONFIG : DATA_BASE
{
    public LEVEL_CONF[] level_conf;

    public class LEVEL_CONF
    {
        public float bounty_exp_ratio;
        public float compensate_ext_ratio;
        public int max_fatigue_clear_times;
        public int portrait_path;
    }
}
