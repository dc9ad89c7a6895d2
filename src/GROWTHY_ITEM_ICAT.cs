/// <summary>
/// GROWTHY item categories: CHARACTER 0 and SKILL 1.
/// </summary>
public enum GROWTHY_ITEM_ICAT
{
    CHARACTER = 0,
    SKILL = 1,
}
