/*
 * Names the numeric result codes that the game server's commands return, so a reply's code can be
 * compared against a name instead of a bare number.
 */
namespace LANRAREL
{
    /// <summary>
    /// Result codes of the game server's commands; 0 is success.
    /// </summary>
    public enum GS_ERROR
    {
        /// <summary>
        /// Zero is the only success value; every other member is a distinct failure reason.
        /// </summary>
        ERR_SUCCESS = 0,
        ERR_CREATE_SELF_DAY_TIME_LIMIT = 1,
        ERR_CREATE_SELF_WEEK_TIME_LIMIT = 2,
        ERR_CREATE_INSTANCE_PREMISE_NOT_ENOUGH = 3,
        ERR_REDPACKET_EXPIRE = 4,
        ERR_REDPACKET_LEAGUE_DIFF = 5,
        ERR_FATAL_ERR = 6,
        ERR_MONEY_NOT_ENOUGH = 7,
        ERR_NOT_IN_LEAGUE = 8,
        ERR_LEAGUE_AWARD_TAKEN = 9,
        ERR_ITEM_NOT_ENOUGH = 10,
        ERR_FURNITURE_IN_USE = 11,
        ERR_HOME_VISIT_FORBID = 12,
    }
}
