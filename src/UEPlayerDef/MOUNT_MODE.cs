/*
 * Mount modes: none is zero, then riding, then standing.
 */
namespace UEPlayerDef
{
    public enum MOUNT_MODE
    {
        MOUNT_NONE = 0,
        MOUNT_RIDE,
        MOUNT_STAND,
    }
}
