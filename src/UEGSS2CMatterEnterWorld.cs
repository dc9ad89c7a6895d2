/*
 * Wraps one InfoMatter; a null matterInfo is written as a new default InfoMatter, and reading
 * always replaces the field with a fresh one.
 */
using LANRAREL.Common;

public class UEGSS2CMatterEnterWorld : UEGSCmd
{
    public InfoMatter matterInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (matterInfo != null ? matterInfo : new InfoMatter()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        matterInfo = new InfoMatter();
        matterInfo.UnMarshal(os);
    }
}
