/// <summary>
/// Help event types; PutonWeapon takes HelpEventType.EQUIP_SPEC_ITEM's value.
/// </summary>
public enum HELP_EVENT_TYPE
{
    HELP_EVENT_TYPE_PutonWeapon = HelpEventType.EQUIP_SPEC_ITEM,
}
