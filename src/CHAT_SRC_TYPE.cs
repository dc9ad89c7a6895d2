/// <summary>
/// The system messages a chat line from the server can be (its source id, 0 to 15), each with
/// its own data after the header.
/// </summary>
public enum CHAT_SRC_TYPE
{
    MSG_RENAME = 0,
    MSG_GM_BROADCAST,
    MSG_LUCKY_DRAW,
    MSG_TASK,
    MSG_LEAGUE_MEMBER_DEATH,
    MSG_RECEIVE_FLOWER,
    MSG_INSTANCE_OPEN_REQ,
    MSG_TEAM_LOOT,
    MSG_LEAGUE_BOSS_ACTIVITY_START,
    MSG_LEAGUE_HELP_SACRIFICE,
    MSG_LEAGUE_HELP_SACRIFICE_RE,
    MSG_HOME_NEW_WORLD_OPEN,
    MSG_HOME_BUY_HOUSE,
    MSG_HOME_INDOOR_UPDATE,
    MSG_SERVANT_EQUIP_UPGRADE,
}
