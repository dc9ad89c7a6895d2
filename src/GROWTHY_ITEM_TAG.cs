/// <summary>
/// GROWTHY item tags; only CHANGE, valued 0, is named.
/// </summary>
public enum GROWTHY_ITEM_TAG
{
    CHANGE = 0,
}
