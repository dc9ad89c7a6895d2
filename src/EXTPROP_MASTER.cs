/// <summary>
/// The host's element mastery props (water, fire, wind, bright, dark): ExtProp.master's slots.
/// </summary>
public enum EXTPROP_MASTER
{
    ATT_MASTER_WATER = 0,
    ATT_MASTER_FIRE,
    ATT_MASTER_WIND,
    ATT_MASTER_BRIGHT,
    ATT_MASTER_DARK,
    ATT_MASTER_COUNT,
}

/// <summary>
/// The host's element resistance props: ExtProp.resist's slots, one per mastery.
/// </summary>
public enum EXTPROP_RESIST
{
    ATT_RESIST_WATER = 0,
    ATT_RESIST_FIRE,
    ATT_RESIST_WIND,
    ATT_RESIST_BRIGHT,
    ATT_RESIST_DARK,
    ATT_RESIST_COUNT,
}
