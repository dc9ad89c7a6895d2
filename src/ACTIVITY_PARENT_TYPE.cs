/// <summary>
/// The two lists of activities: the daily ones and the player-against-player ones.
/// </summary>
public enum ACTIVITY_PARENT_TYPE
{
    NORMAL = 0,
    PVP,
}
