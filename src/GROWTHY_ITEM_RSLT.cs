/// <summary>
/// GROWTHY item results; only SUCCESS, valued 0, is named.
/// </summary>
public enum GROWTHY_ITEM_RSLT
{
    SUCCESS = 0,
}
