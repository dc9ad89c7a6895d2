/*
 * Command with id 37 whose body is two uints, type then task_id, read back in that same order.
 */
using LANRAREL.Common;

public class UEGSC2STaskNotify : UEGSCmd
{
    public const ushort CMD_ID = 37;

    public UEGSC2STaskNotify() : base(CMD_ID)
    {
    }

    public uint type;
    public uint task_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(type);
        os.marshal(task_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        type = os.unmarshal_uint();
        task_id = os.unmarshal_uint();
    }
}
