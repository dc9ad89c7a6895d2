/*
 * Declares an enum with no named members; its default is zero.
 */
namespace UEPlayerDef
{
    public enum MOVE_MODE
    {
    }
}
