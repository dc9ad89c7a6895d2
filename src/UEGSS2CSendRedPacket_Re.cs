/*
 * Writes and reads three ints, retcode, send_amout and type, in that order; each side must keep
 * that order to stay in step with the other.
 */
using LANRAREL.Common;

public class UEGSS2CSendRedPacket_Re : UEGSCmd
{
    public int retcode;
    public int send_amout;
    public int type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(retcode);
        os.marshal(send_amout);
        os.marshal(type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        retcode = os.unmarshal_int();
        send_amout = os.unmarshal_int();
        type = os.unmarshal_int();
    }
}
