/// <summary>
/// GROWTHY user item classes: WING 0 and RIDING 1.
/// </summary>
public enum GROWTHY_USERITEM_CLASS
{
    WING = 0,
    RIDING = 1,
}
