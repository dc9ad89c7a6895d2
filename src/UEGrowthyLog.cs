/*
 * Base of the log entries: the constructor snapshots server cluster ID, player ID, VIP level and
 * provider key. GetGrowthyStr writes these with the tag, current level and local time as key-value
 * pairs, each ending in a comma, so subclasses append their own pairs after them with the last one
 * bare. GetSendStr wraps the result in braces and logs it.
 */
using UnityEngine;
using System;
using System.Text;

//基本的growthy数据信息。tag and server id.  char_id, char_lv
public class UEGrowthyLog  
{
    public UEGrowthyLog()
    {
        UEServerInfo hostServerInfo = UEGlobal.GetHostPlayerServerInfo();
        // Without server info, mServerID stays 0 and is sent as "0".
        if (hostServerInfo != null)
            mServerID = hostServerInfo.ServerClusterId;

        mCharacterUniqueID = UEGlobal.GetHostPlayerID().ToString();
        mAccountVipLevel = UEGlobal.GetHostVipLevel();

        if (SDKMan.GetInstance() != null)
        {
            ProviderKey = SDKMan.GetInstance().GetLineProviderKey();
        }

    }

	public string mCharacterUniqueID 
	{
		get;
		set;
	}//character_unique_id

	public int mAccountVipLevel
	{
		get;
		set;
	}//account_vip_level

	/// <summary>
	/// L_CDT is not read from this property but from the clock when GetGrowthyStr runs.
	/// </summary>
	public DateTime mClientTime 
	{
		get;
		set;
	}//C_DATE_TIME

	public int mServerID 
	{
		get;
		set;
	}//server_id

	public string mLTag
	{
		get;
		set;
	}//Tag Name

	public GROWTHY_TYPE GType
	{
		get;
		private set;
	}//申请通道

    public string ProviderKey
    {
        get;
        set;
    }

	public string GetSendStr()
	{
        string desc = "{" + GetGrowthyStr() + "}";
        BelraVex.UELogMan.LogMsg("sendgrowthyevent: " + GetType() + " event: " + desc);
        return desc;
	}

	public virtual string GetGrowthyStr()
	{
        StringBuilder builder = new StringBuilder();

        builder.Append(GetQuotationMark("L_TAG") + ":" + GetQuotationMark(mLTag) + ",");
        builder.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
        builder.Append(GetQuotationMark("L_ULV") + ":" + UEGlobal.GetHostPlayerLevel() + ",");
        builder.Append(GetQuotationMark("L_STR1") + ":" + GetQuotationMark(mCharacterUniqueID) + ",");
        builder.Append(GetQuotationMark("L_NUM1") + ":" + mAccountVipLevel + ",");
        builder.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");

        return builder.ToString();
	}

    protected string GetLocalTimeStr()
    {
        // Local time as a four-digit year, month and day, a space, then the 24-hour hour, minute
        // and second, all zero-padded.
        return DateTime.Now.ToString("yyyyMMdd HHmmss");
    }

    protected string GetQuotationMark(string str)
    {
        return "\"" + str + "\"";
    }
}
