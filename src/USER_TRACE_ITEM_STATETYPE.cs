/// <summary>
/// Item states of the user trace; cast to GROWTHY_USERITEM_STATETYPE, where getting an item is OWN.
/// </summary>
public enum USER_TRACE_ITEM_STATETYPE
{
    US_TRACE_ITEM_STATETYPE_GET = 0,
}
