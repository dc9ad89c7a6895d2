/*
 * Sends an int retcode, a long packet_id and an int received_amout. Reading mirrors that mix of
 * widths in the same order.
 */
using LANRAREL.Common;

public class UEGSS2CReceiveRedPacket_Re : UEGSCmd
{
    public int retcode;
    public long packet_id;
    public int received_amout;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(packet_id);
        os.marshal(received_amout);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        packet_id = os.unmarshal_long();
        received_amout = os.unmarshal_int();
    }
}
