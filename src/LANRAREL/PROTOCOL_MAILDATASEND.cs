/*
 * Four consecutive protocol ids, 280 to 283, named as an enum.
 */
namespace LANRAREL
{
    public enum PROTOCOL_MAILDATASEND
    {
        MATTER_INFO_LIST = 280,
        MATTER_ENTER_WORLD = 281,
        MATTER_PICKUP = 282,
        MINE_STATUS_NOTIFY = 283,
    }
}
