//物品消费请求
public class UEGrowthyItemLog : UEGrowthyLog 
{
    /// <summary>
    /// param must be non-null, since TAG is read from it at once; its other fields are read only
    /// when GetGrowthyStr runs.
    /// </summary>
    public UEGrowthyItemLog(UEItemParam param)
    {
        Param = param;
        mLTag = param.TAG.ToString();
    }

    public UEItemParam Param
    { 
        get;set;
    }

    public override string GetGrowthyStr()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        builder.Append(base.GetGrowthyStr());

        // The enum fields CAT, RSLT and RSN are written by their names; ITEM_C is the only value
        // here left unquoted as a number.
        builder.Append(GetQuotationMark("L_ICAT") + ":" + GetQuotationMark(Param.CAT.ToString()) + ",");
        builder.Append(GetQuotationMark("L_ITEM") + ":" + GetQuotationMark(Param.ITEM_ID) + ",");
        builder.Append(GetQuotationMark("L_ITEM_NM") + ":" + GetQuotationMark(Param.ITEM_NM) + ",");
        builder.Append(GetQuotationMark("L_ILV") + ":" + GetQuotationMark(Param.ILV) + ",");
        builder.Append(GetQuotationMark("L_ILV_S") + ":" + GetQuotationMark(Param.ILV_S) + ",");
        builder.Append(GetQuotationMark("L_ITEM_C") + ":" + Param.ITEM_C + ",");
        builder.Append(GetQuotationMark("L_RSLT") + ":" + GetQuotationMark(Param.RSLT.ToString()) + ",");
        builder.Append(GetQuotationMark("L_RSN") + ":" + GetQuotationMark(Param.RSN.ToString()) + ",");
        builder.Append(GetQuotationMark("L_RSN_DTL") + ":" + GetQuotationMark(Param.RSN_DTL) + ",");
        // The last pair has no comma, because GetSendStr closes the object with a brace right
        // after it.
        builder.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(Param.STR2));

        return builder.ToString();
    }
}
