/*
 * Sends a uint skin_id followed by a long end_time. This order is the reverse of the SkinInfo
 * entries used in the skin-data message.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerUnlockSkin : UEGSCmd
{
    public uint skin_id;
    public long end_time;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(skin_id);
        os.marshal(end_time);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        skin_id = os.unmarshal_uint();
        end_time = os.unmarshal_long();
    }
}
