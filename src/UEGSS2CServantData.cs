/*
 * Carries servant state as three groups, each an int count followed by a length-prefixed array:
 * servants, active shape ids and summon slots. Elements of servant and summon_info serialize
 * themselves through their own Marshal and UnMarshal, which this class calls in turn. The byte
 * layout is therefore the concatenation of those calls in field order.
 */
using LANRAREL.Common;

public class UEGSS2CServantData : UEGSCmd
{
    /// <summary>
    /// One summon slot entry: a long tid followed by an int location, and nothing else.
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

    public int summon_location_num;
    /// <summary>
    /// Each count int is sent on its own and is never compared with the length prefix of the array
    /// that follows it.
    /// </summary>
    public int servant_count;
    public InfoServant[] servant;
    public int shape_count;
    public long[] active_shape;
    public int summon_count;
    public UEGSS2CServantData.SummonInfo[] summon_info;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(summon_location_num);
        os.marshal(servant_count);
        // A null element is replaced by a fresh InfoServant, so the reader still sees exactly
        // servant.Length entries, with the null ones holding default values.
        os.compact_uint32(servant == null ? 0u : (uint)servant.Length);
        for (int i = 0; servant != null && i < servant.Length; i++)
        {
            (servant[i] != null ? servant[i] : new InfoServant()).Marshal(os);
        }
        os.marshal(shape_count);
        os.compact_uint32(active_shape == null ? 0u : (uint)active_shape.Length);
        for (int i = 0; active_shape != null && i < active_shape.Length; i++)
        {
            os.marshal(active_shape[i]);
        }
        os.marshal(summon_count);
        os.compact_uint32(summon_info == null ? 0u : (uint)summon_info.Length);
        for (int i = 0; summon_info != null && i < summon_info.Length; i++)
        {
            (summon_info[i] != null ? summon_info[i] : new UEGSS2CServantData.SummonInfo()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        summon_location_num = os.unmarshal_int();
        servant_count = os.unmarshal_int();
        // A prefix of 0 gives an empty array; each present slot gets a new InfoServant before its
        // fields are read.
        int nservant = (int)os.uncompact_uint32();
        servant = new InfoServant[nservant];
        for (int i = 0; i < nservant; i++)
        {
            servant[i] = new InfoServant();
            servant[i].UnMarshal(os);
        }
        shape_count = os.unmarshal_int();
        int nactive_shape = (int)os.uncompact_uint32();
        active_shape = new long[nactive_shape];
        for (int i = 0; i < nactive_shape; i++)
        {
            active_shape[i] = os.unmarshal_long();
        }
        summon_count = os.unmarshal_int();
        int nsummon_info = (int)os.uncompact_uint32();
        summon_info = new UEGSS2CServantData.SummonInfo[nsummon_info];
        for (int i = 0; i < nsummon_info; i++)
        {
            summon_info[i] = new UEGSS2CServantData.SummonInfo();
            summon_info[i].UnMarshal(os);
        }
    }
}
