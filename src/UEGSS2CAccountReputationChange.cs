/*
 * Carries index and new_reputation as two ints, written and read in that order, so changing the
 * order on only one side would misread both.
 */
using LANRAREL.Common;

public class UEGSS2CAccountReputationChange : UEGSCmd
{
    public int index;
    public int new_reputation;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(index);
        os.marshal(new_reputation);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        index = os.unmarshal_int();
        new_reputation = os.unmarshal_int();
    }
}
