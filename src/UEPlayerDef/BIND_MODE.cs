/*
 * Bind modes from zero; NONE is another name for BIND_NONE.
 */
namespace UEPlayerDef
{
    public enum BIND_MODE
    {
        BIND_NONE = 0,
        NONE = BIND_NONE,
        BIND_HUG,
        BIND_HUGGED,
        BIND_HUGGED_DETEACH,
    }
}
