/*
 * Command 50 carries two ints, ride then mount_id, and MarshalBody and UnMarshalBody keep that
 * order.
 */
using LANRAREL.Common;

public class UEGSC2SMountRide : UEGSCmd
{
    public const ushort CMD_ID = 50;

    public UEGSC2SMountRide() : base(CMD_ID)
    {
    }

    public int ride;
    public int mount_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ride);
        os.marshal(mount_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ride = os.unmarshal_int();
        mount_id = os.unmarshal_int();
    }
}
