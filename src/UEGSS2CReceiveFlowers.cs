/*
 * Sends a uint total_flowers, an int recv_flowers and the string sender_name, and reads them back
 * in the same order. The string comes last in the body.
 */
using LANRAREL.Common;

public class UEGSS2CReceiveFlowers : UEGSCmd
{
    public uint total_flowers;
    public int recv_flowers;
    public string sender_name;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(total_flowers);
        os.marshal(recv_flowers);
        os.marshal(sender_name);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        total_flowers = os.unmarshal_uint();
        recv_flowers = os.unmarshal_int();
        sender_name = os.unmarshal_String();
    }
}
