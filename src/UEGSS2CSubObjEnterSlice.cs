/*
 * Wraps one InfoSubObj; a null info is written as a fresh default instance, and reading always
 * allocates a new one.
 */
using LANRAREL.Common;

public class UEGSS2CSubObjEnterSlice : UEGSCmd
{
    public InfoSubObj info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (info != null ? info : new InfoSubObj()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        info = new InfoSubObj();
        info.UnMarshal(os);
    }
}
