/*
 * Carries a single uint, open_duration, which is written and read with the unsigned calls.
 */
using LANRAREL.Common;

public class UEGSS2CPvpladderCombatOpen : UEGSCmd
{
    public uint open_duration;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(open_duration);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        open_duration = os.unmarshal_uint();
    }
}
