/*
 * Gives an id and an int state for it, the long first and then the int, on both write and read.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerInTeam : UEGSCmd
{
    public long id;
    public int state;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(id);
        os.marshal(state);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        id = os.unmarshal_long();
        state = os.unmarshal_int();
    }
}
