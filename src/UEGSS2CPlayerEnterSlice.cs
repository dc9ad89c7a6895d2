/*
 * Wraps one InfoPlayer; a null info is written as a new default InfoPlayer, and reading always
 * allocates a fresh one.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerEnterSlice : UEGSCmd
{
    public InfoPlayer info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (info != null ? info : new InfoPlayer()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        info = new InfoPlayer();
        info.UnMarshal(os);
    }
}
