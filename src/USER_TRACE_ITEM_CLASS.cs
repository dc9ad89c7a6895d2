/// <summary>
/// Item classes of the user trace; cast to GROWTHY_USERITEM_CLASS, after its WING and RIDING.
/// </summary>
public enum USER_TRACE_ITEM_CLASS
{
    US_TRACE_ITEM_CLASS_PET = 2,
}
