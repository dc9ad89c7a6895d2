/// <summary>
/// Language choices, with def as 0 and the rest numbered in declaration order.
/// </summary>
public enum LANGUAGE
{
    def = 0,
    zhcn,
    zhtw,
    en,
    th,
    id,
    ar,
    ru,
}
