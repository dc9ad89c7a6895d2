/// <summary>
/// Unsigned constants naming the purpose a ray trace is cast for, numbered 0 to 3.
/// </summary>
public static class RAYTRACE_PURPOSE
{
    public const uint PICK_OBJECT = 0;
    public const uint TRACE_HEIGHT = 1;
    public const uint TRACE_SCENE = 2;
    public const uint TRACE_HOMELAND_BUILD = 3;
}
