/*
 * Carries a list of GrowthInfo records: a compact count, then each record as two longs (lib_id,
 * pack_id) and three ints (level, blessing, train). MarshalBody writes a null list as count 0, and
 * UnMarshalBody always builds a fresh array of the read length, so an empty list arrives as a
 * zero-length array rather than null.
 */
using LANRAREL.Common;

public class UEGSS2CGeneralGrowthInfo : UEGSCmd
{
    // An unlocked cultivation of a storage, as the growth answer carries it.
    public class GrowthInfo
    {
        public long lib_id;
        public long pack_id;
        public int level;
        public int blessing;
        public int train;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(lib_id);
            os.marshal(pack_id);
            os.marshal(level);
            os.marshal(blessing);
            os.marshal(train);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            lib_id = os.unmarshal_long();
            pack_id = os.unmarshal_long();
            level = os.unmarshal_int();
            blessing = os.unmarshal_int();
            train = os.unmarshal_int();
        }
    }

    public GrowthInfo[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            infos[i].Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // For a count of 3 the loop reads three records back to back, each fully consumed before
        // the next one starts.
        int n = (int)os.uncompact_uint32();
        infos = new GrowthInfo[n];
        for (int i = 0; i < n; i++)
        {
            infos[i] = new GrowthInfo();
            infos[i].UnMarshal(os);
        }
    }
}
