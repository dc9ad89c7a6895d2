/// <summary>
/// GROWTHY play-end outcomes WIN, LOSE, LOSS and DRAW, numbered 0 to 3.
/// </summary>
public enum GROWTHY_PLAYEND_PWIN
{
    WIN = 0,
    LOSE = 1,
    LOSS = 2,
    DRAW = 3,
}
