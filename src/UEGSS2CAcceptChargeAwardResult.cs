/*
 * Serializes a list of tid/count pairs as a compact count followed by each pair, and UnMarshalBody
 * reads them back in the same order.
 */
using LANRAREL.Common;

public class UEGSS2CAcceptChargeAwardResult : UEGSCmd
{
    public class Obj
    {
        public uint tid;
        public int count;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(count);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            count = os.unmarshal_int();
        }
    }

    public UEGSS2CAcceptChargeAwardResult.Obj[] objs;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null array is sent as count 0, and decoding then yields an empty array, never null.
        os.compact_uint32(objs == null ? 0u : (uint)objs.Length);
        // Null elements are written as a default Obj (tid 0, count 0), so the number of entries
        // still matches the prefix.
        for (int i = 0; objs != null && i < objs.Length; i++)
        {
            (objs[i] != null ? objs[i] : new UEGSS2CAcceptChargeAwardResult.Obj()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nobjs = (int)os.uncompact_uint32();
        objs = new UEGSS2CAcceptChargeAwardResult.Obj[nobjs];
        for (int i = 0; i < nobjs; i++)
        {
            objs[i] = new UEGSS2CAcceptChargeAwardResult.Obj();
            objs[i].UnMarshal(os);
        }
    }
}
