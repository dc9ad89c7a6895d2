/// <summary>
/// GROWTHY play-end game modes EVENT, TUTORIAL, DUNGEUN and FIELD_PLAY, numbered 0 to 3.
/// </summary>
public enum GROWTHY_PLAYEND_GMOD
{
    EVENT = 0,
    TUTORIAL = 1,
    DUNGEUN = 2,
    FIELD_PLAY = 3,
}
