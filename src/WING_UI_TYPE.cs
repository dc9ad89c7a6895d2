/// <summary>
/// Kinds of wing UI: all, wing or god wing, with -1 meaning invalid.
/// </summary>
public enum WING_UI_TYPE
{
    InValid = -1,
    All = 0,
    Wing,
    GodWing,
}
