/*
 * Builds an auction log entry, in which GetGrowthyStr appends item name, buyer info and price
 * after the base fields.
 */
using UnityEngine;

//拍卖请求
public class UEGrowthyAuctionLog : UEGrowthyLog 
{
    public UEGrowthyAuctionLog(GROWTHY_AUCTION_TAG tag)
    {
        mLTag = tag.ToString();
        // The level is taken once here, while the base L_ULV field reads the level again when the
        // string is built.
        UserLevel = UEGlobal.GetHostPlayerLevel();
    }

    public int UserLevel 
    {
        get;set;
    }

    public string ItemName
	{
		get;set;
	}
	
	public int ItemPrice
	{
		get;set;
	}
	
	public string BuyerInfo
	{
		get;set;
	}

    public override string GetGrowthyStr()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        builder.Append(base.GetGrowthyStr());

        builder.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(string.Empty) + ",");
        builder.Append(GetQuotationMark("L_STR3") + ":" + GetQuotationMark(ItemName) + ",");
        builder.Append(GetQuotationMark("L_STR4") + ":" + GetQuotationMark(BuyerInfo) + ",");
        // The price is written as a bare, unquoted number.
        builder.Append(GetQuotationMark("L_NUM2") + ":" + ItemPrice);

        return builder.ToString();
    }
}
