/*
 * Gives a role id followed by its pkValue as an int, with the same long-then-int layout on write
 * and read.
 */
using LANRAREL.Common;

public class UEGSS2CPK_VALUE_NOTIFY : UEGSCmd
{
    public long roleId;
    public int pkValue;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(roleId);
        os.marshal(pkValue);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        roleId = os.unmarshal_long();
        pkValue = os.unmarshal_int();
    }
}
