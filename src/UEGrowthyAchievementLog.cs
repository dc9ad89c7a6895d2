/*
 * Builds an achievement log entry. The constructor stores the tag name, the caller sets Name, ID
 * and LCat, and GetGrowthyStr appends category, name, result and ID after the base fields.
 */
using UnityEngine;

//成就请求
public class UEGrowthyAchievementLog : UEGrowthyLog 
{
    public UEGrowthyAchievementLog(GROWTHY_ACHIEVEMENT_TAG tag)
    {
        mLTag = tag.ToString();
    }

	public string Name 
	{
		get;set;
	}

	public string ID 
	{
		get;set;
	}

	public GROWTHY_ACHIEVEMENT_CAT LCat
	{
		get;set;
	}

    public override string GetGrowthyStr()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(base.GetGrowthyStr());

        builder.Append(GetQuotationMark("L_CAT") + ":" + GetQuotationMark(LCat.ToString()) + ",");
        builder.Append(GetQuotationMark("L_ANM") + ":" + GetQuotationMark(Name) + ",");
        // The result is the fixed literal SUCCESS for every entry.
        builder.Append(GetQuotationMark("L_ARLT") + ":" + GetQuotationMark("SUCCESS") + ",");
        builder.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(ID));

        return builder.ToString();
    }
}
