/*
 * Sends new_reputation and index as two ints. Reading takes them back in the same order, so
 * swapping either method alone would swap the values.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerReputationChange : UEGSCmd
{
    public int new_reputation;
    public int index;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(new_reputation);
        os.marshal(index);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        new_reputation = os.unmarshal_int();
        index = os.unmarshal_int();
    }
}
