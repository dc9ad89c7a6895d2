/*
 * Pairs a role id with its pkLevel: one long, then one int, read back in the same order.
 */
using LANRAREL.Common;

public class UEGSS2CPK_LEVEL_NOTIFY : UEGSCmd
{
    public long roleId;
    public int pkLevel;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(roleId);
        os.marshal(pkLevel);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleId = os.unmarshal_long();
        pkLevel = os.unmarshal_int();
    }
}
