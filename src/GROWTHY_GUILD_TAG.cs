/// <summary>
/// GROWTHY guild tags 0 to 7, from CREATE through CANCEL_BREAK_UP.
/// </summary>
public enum GROWTHY_GUILD_TAG
{
    CREATE = 0,
    BANISHMENT = 1,
    JOIN = 2,
    WITHDRAWAL = 3,
    LEVEL_UP = 4,
    CHANGE_NAME = 5,
    BREAK_UP = 6,
    CANCEL_BREAK_UP = 7,
}
