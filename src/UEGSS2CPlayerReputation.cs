/*
 * Sends two separate arrays, each as a compact_uint32 length followed by its elements: reputation
 * as ints, then flag as single bytes. A null array is written as length 0 and reads back as an
 * empty array. The two lengths are written independently, and nothing here requires flag and
 * reputation to have the same length.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerReputation : UEGSCmd
{
    public int[] reputation;
    public byte[] flag;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(reputation == null ? 0u : (uint)reputation.Length);
        for (int i = 0; reputation != null && i < reputation.Length; i++)
        {
            os.marshal(reputation[i]);
        }
        os.compact_uint32(flag == null ? 0u : (uint)flag.Length);
        for (int i = 0; flag != null && i < flag.Length; i++)
        {
            os.marshal(flag[i]);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nreputation = (int)os.uncompact_uint32();
        reputation = new int[nreputation];
        for (int i = 0; i < nreputation; i++)
        {
            reputation[i] = os.unmarshal_int();
        }
        int nflag = (int)os.uncompact_uint32();
        flag = new byte[nflag];
        for (int i = 0; i < nflag; i++)
        {
            flag[i] = os.unmarshal_byte();
        }
    }
}
