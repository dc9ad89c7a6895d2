/// <summary>
/// Kinds of profiler view, numbered from 0 in the order declared, from FPS to ENTITY_STAT.
/// </summary>
public enum ProfilerType
{
    FPS = 0,
    STAT,
    INFO,
    GESTURE,
    ASSET,
    LOG,
    SCNINFO,
    ENTITY_STAT,
}
