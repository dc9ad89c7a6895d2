/// <summary>
/// Game-wide ids: the managers' ids, the input message ids the managers answer, what a ray trace
/// hit, and how far a screen pick reaches.
/// </summary>
public class UEDefines
{
    public const float RAY_TRACE_DIST = 2000.0f;

    public enum GAME_MANAGER
    {
        GM_NONE = 0,
        GM_HOMELAND_FURNITURE,
    }

    public enum MSG
    {
        TOUCH_TAP = UEMsgType.MSG_HOME_FURNITURE_SELECT,
    }

    [System.Flags]
    public enum COLLISION_RESULT
    {
        ER_NAV_MESH = 1,
        ER_HOME_FURNITURE = 8,
    }
}
