/*
 * Gathers the type ids of several reply protocols into one enum. Each member takes its value from
 * its protocol class's PROTOCOL_TYPE constant, so the enum stays in step with those classes.
 */
namespace LANRAREL
{
    /// <summary>
    /// Type ids of the login and league-activity replies that the game handlers register.
    /// </summary>
    public enum Protocols
    {
        /// <summary>
        /// Each member is only an alias of a class constant. If two classes shared a type id, two
        /// enum names would get the same value, and C# allows that without warning.
        /// </summary>
        PROTOCOL_Challenge = Challenge.PROTOCOL_TYPE,
        PROTOCOL_KeyExchange = KeyExchange.PROTOCOL_TYPE,
        PROTOCOL_OnlineAnnounce = OnlineAnnounce.PROTOCOL_TYPE,
        PROTOCOL_ROLELIST = RoleList_Re.PROTOCOL_TYPE,
        PROTOCOL_ENTERRETURNSERVERRE = EnterReturnServer_Re.PROTOCOL_TYPE,
        PROTOCOL_SELECTROLE = SelectRole_Re.PROTOCOL_TYPE,
        PROTOCOL_CREATEROLE = CreateRole_Re.PROTOCOL_TYPE,
        PROTOCOL_DELETEROLE = DeleteRole_Re.PROTOCOL_TYPE,
        PROTOCOL_LINELIST = LineList.PROTOCOL_TYPE,
        PROTOCOL_UNDODELETE = UndoDeleteRole_Re.PROTOCOL_TYPE,
        PROTOCOL_QUEUEINFO = QueueInfo.PROTOCOL_TYPE,
        PROTOCOL_SetLeagueActivity_Re = SetLeagueActivity_Re.PROTOCOL_TYPE,
        PROTOCOL_GetLeagueActivity_Re = GetLeagueActivity_Re.PROTOCOL_TYPE,
        PROTOCOL_GetLeagueActivityCfg_Re = GetLeagueActivityCfg_Re.PROTOCOL_TYPE,
        PROTOCOL_GetLeagueWarMapList_Re = GetLeagueWarMapList_Re.PROTOCOL_TYPE,
    }
}
