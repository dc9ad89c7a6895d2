/*
 * Sends a long player_id followed by a uint skin_id. Reading mirrors that order with the matching
 * unsigned width.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerSwitchSkinRe : UEGSCmd
{
    public long player_id;
    public uint skin_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(player_id);
        os.marshal(skin_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_id = os.unmarshal_long();
        skin_id = os.unmarshal_uint();
    }
}
