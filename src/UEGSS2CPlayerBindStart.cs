/*
 * Names two ids, mover then follower, each a long; swapping the order in either method would swap
 * their roles on read.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerBindStart : UEGSCmd
{
    public long mover;
    public long follower;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(mover);
        os.marshal(follower);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        mover = os.unmarshal_long();
        follower = os.unmarshal_long();
    }
}
