/// <summary>
/// GROWTHY play-end tags: PLAYEND 0 and MAP_ENTER 1.
/// </summary>
public enum GROWTHY_PLAYEND_TAG
{
    PLAYEND = 0,
    MAP_ENTER = 1,
}
