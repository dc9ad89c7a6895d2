/*
 * Marriage states, numbered from zero with SINGLE first.
 */
namespace UEPlayerDef
{
    public enum MARRIAGE_STATE
    {
        SINGLE = 0,
        ENGAGEMENT,
        REMOVE_ENGAGED,
        WUSHUANG,
        INDIVORCE,
    }
}
