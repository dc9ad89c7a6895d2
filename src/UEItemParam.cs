/// <summary>
/// The fields of an item log record: what happened to which item, how many, and why.
/// </summary>
public class UEItemParam
{
    public GROWTHY_ITEM_TAG TAG;
    public GROWTHY_ITEM_ICAT CAT;
    public GROWTHY_ITEM_RSLT RSLT;
    public GROWTHY_ITEM_RSN RSN;
    public string RSN_DTL = string.Empty;
    public string ITEM_ID = string.Empty;
    public string ITEM_NM = string.Empty;
    public string ILV = string.Empty;
    public string ILV_S = string.Empty;
    public int ITEM_C;
    public string STR2 = string.Empty;
}
