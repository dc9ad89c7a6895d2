/*
 * Command 43 carries the long mid, then two ints, task_id and task_id2, written and read back in
 * that order by the two methods.
 */
using LANRAREL.Common;

public class UEGSC2SGatherMatter : UEGSCmd
{
    public const ushort CMD_ID = 43;

    public UEGSC2SGatherMatter() : base(CMD_ID)
    {
    }

    public long mid;
    public int task_id;
    public int task_id2;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mid);
        os.marshal(task_id);
        os.marshal(task_id2);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mid = os.unmarshal_long();
        task_id = os.unmarshal_int();
        task_id2 = os.unmarshal_int();
    }
}
