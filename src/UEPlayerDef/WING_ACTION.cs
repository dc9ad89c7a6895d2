/*
 * Wing actions numbered from zero: flying, then showing.
 */
namespace UEPlayerDef
{
    public enum WING_ACTION
    {
        WINGACT_FLY = 0,
        WINGACT_SHOW,
    }
}
