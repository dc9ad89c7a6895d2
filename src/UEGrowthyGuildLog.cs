/// <summary>
/// Builds a guild log entry whose guild ID and level are fixed at construction. GetGrowthyStr
/// appends them after the base fields, writes an ID of 0 as an empty string and the level as an
/// unquoted number, and always sends L_STR3 empty.
/// </summary>
public class UEGrowthyGuildLog : UEGrowthyLog 
{
	protected long mGuildID  = 0;
	protected short mGuildLevel = 0;

    public UEGrowthyGuildLog(GROWTHY_GUILD_TAG tag, long guildid = 0, short guildlevel = 0)
    {
        mLTag = tag.ToString();
        mGuildID = guildid;
        mGuildLevel = guildlevel;
    }

    public override string GetGrowthyStr()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        builder.Append(base.GetGrowthyStr());

        builder.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(mGuildID != 0 ? mGuildID.ToString() : string.Empty) + ",");
        builder.Append(GetQuotationMark("L_NUM2") + ":" + mGuildLevel + ",");

        builder.Append(GetQuotationMark("L_STR3") + ":" + GetQuotationMark(string.Empty));

        return builder.ToString();
    }
}
