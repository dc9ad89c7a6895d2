/*
 * Command with id 32 whose body is one long, packet_id, written after the id and read back from
 * the same place.
 */
using LANRAREL.Common;

public class UEGSC2SReceiveRedPacket : UEGSCmd
{
    public const ushort CMD_ID = 32;

    public UEGSC2SReceiveRedPacket() : base(CMD_ID)
    {
    }

    public long packet_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(packet_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        packet_id = os.unmarshal_long();
    }
}
