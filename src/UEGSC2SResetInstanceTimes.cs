/*
 * Command with id 36 whose body is one uint, instance_id, written after the id and read back from
 * the same place.
 */
using LANRAREL.Common;

public class UEGSC2SResetInstanceTimes : UEGSCmd
{
    public const ushort CMD_ID = 36;

    public UEGSC2SResetInstanceTimes() : base(CMD_ID)
    {
    }

    public uint instance_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(instance_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        instance_id = os.unmarshal_uint();
    }
}
