/// <summary>
/// Base prop indices HP, DMAGE, DEFENCE, HIT and DODGE (0 to 4); COUNT is 5.
/// </summary>
public enum IVTR_BASE_PROP
{
    HP = 0,
    DMAGE,
    DEFENCE,
    HIT,
    DODGE,
    COUNT,
}
