/*
 * Wraps one InfoPlayer in playerInfo; null is sent as a default InfoPlayer, and every read
 * replaces playerInfo with a new instance.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerEnterWorld : UEGSCmd
{
    public InfoPlayer playerInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        (playerInfo != null ? playerInfo : new InfoPlayer()).Marshal(os);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        playerInfo = new InfoPlayer();
        playerInfo.UnMarshal(os);
    }
}
