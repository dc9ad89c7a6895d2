/// <summary>
/// GROWTHY play-end details BEST, BETTER, GOOD and MOPUP1, numbered 0 to 3.
/// </summary>
public enum GROWTHY_PLAYEND_PWIN_DTL
{
    BEST = 0,
    BETTER = 1,
    GOOD = 2,
    MOPUP1 = 3,
}
