namespace BelraVex
{
    /// <summary>
    /// How often a region event may trigger.
    /// </summary>
    public enum REGION_EVENT_TRIGGER_TYPE
    {
        NO_LIMIT,
        WORLD_ONCE,
        LIFE_ONCE,
    }
}
