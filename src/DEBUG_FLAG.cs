/// <summary>
/// Combinable bit flags: HEIGHT_MAP is 1 and CONVEX_DATA is 2.
/// </summary>
[System.Flags]
public enum DEBUG_FLAG
{
    HEIGHT_MAP = 1 << 0,
    CONVEX_DATA = 1 << 1,
}
