/// <summary>
/// GROWTHY user item states: OWN 0, EQUIP 1 and DELETE 2.
/// </summary>
public enum GROWTHY_USERITEM_STATETYPE
{
    OWN = 0,
    EQUIP = 1,
    DELETE = 2,
}
