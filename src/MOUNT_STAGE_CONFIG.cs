/// <summary>
/// Config data for a mount stage: attribute entries, each with a base value and a per-upgrade
/// increment.
/// </summary>
public class MOUNT_STAGE_CONFIG : DATA_BASE
{
    public ATTR[] attrs;

    public class ATTR
    {
        public int is_open_attr;
        public int attr_base;
        public int incr_attr_each_up;
    }
}
