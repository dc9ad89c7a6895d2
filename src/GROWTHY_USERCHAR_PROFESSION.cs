/// <summary>
/// GROWTHY character professions, numbered 0 to 4: warrior, rogue, wizard, dancer and archer.
/// </summary>
public enum GROWTHY_USERCHAR_PROFESSION
{
    WARRIOR = 0,
    ROGUE = 1,
    WIZARD = 2,
    DANCER = 3,
    ARCHER = 4,
}
