/*
 * Serializes an int ret, an int count and a length-prefixed array of SummonInfo entries, each
 * entry writing its long tid and then its int location.
 */
using LANRAREL.Common;

public class UEGSS2CServantSummonRe : UEGSCmd
{
    /// <summary>
    /// Same layout as the SummonInfo nested in UEGSS2CServantData, but a separate type, so the two
    /// are not interchangeable in code.
    /// </summary>
    public class SummonInfo
    {
        public long tid;
        public int location;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(location);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_long();
            location = os.unmarshal_int();
        }
    }

    public int ret;
    /// <summary>
    /// count is its own field on the wire and is not tied to summon_info.Length here.
    /// </summary>
    public int count;
    public UEGSS2CServantSummonRe.SummonInfo[] summon_info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(ret);
        os.marshal(count);
        os.compact_uint32(summon_info == null ? 0u : (uint)summon_info.Length);
        for (int i = 0; summon_info != null && i < summon_info.Length; i++)
        {
            (summon_info[i] != null ? summon_info[i] : new UEGSS2CServantSummonRe.SummonInfo()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        ret = os.unmarshal_int();
        count = os.unmarshal_int();
        int nsummon_info = (int)os.uncompact_uint32();
        // A prefix of 0 yields an empty array; each present slot gets a new instance before its
        // fields are read.
        summon_info = new UEGSS2CServantSummonRe.SummonInfo[nsummon_info];
        for (int i = 0; i < nsummon_info; i++)
        {
            summon_info[i] = new UEGSS2CServantSummonRe.SummonInfo();
            summon_info[i].UnMarshal(os);
        }
    }
}
