/*
 * Sends a bool, wingID, a compact-length-prefixed sub_level int array and bless, in that order.
 * The marshal and unmarshal methods must stay symmetric.
 */
using LANRAREL.Common;

public class UEGSS2CWingUpgrade_Re : UEGSCmd
{
    public bool bSucceed;
    public int wingID;
    public int[] sub_level;
    public int bless;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // The bool goes through the stream's boolean overload and is read back with
        // unmarshal_boolean. Its byte width therefore comes from OctetsStreamLE, not from this
        // class.
        os.marshal(bSucceed);
        os.marshal(wingID);
        os.compact_uint32(sub_level == null ? 0u : (uint)sub_level.Length);
        for (int i = 0; sub_level != null && i < sub_level.Length; i++)
        {
            os.marshal(sub_level[i]);
        }
        os.marshal(bless);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        bSucceed = os.unmarshal_boolean();
        wingID = os.unmarshal_int();
        int nsub_level = (int)os.uncompact_uint32();
        sub_level = new int[nsub_level];
        for (int i = 0; i < nsub_level; i++)
        {
            sub_level[i] = os.unmarshal_int();
        }
        bless = os.unmarshal_int();
    }
}
