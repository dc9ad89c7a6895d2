/*
 * Carries where, req_ok_count and a length-prefixed array of Req records, each made of three ints:
 * src_index, dst_index and amount. MarshalBody writes the two ints, the compact length, then each
 * Req; UnMarshalBody reads the same sequence into fresh Req objects.
 */
using LANRAREL.Common;

public class UEGSS2CMoveMultiItem : UEGSCmd
{
    public class Req
    {
        public int src_index;
        public int dst_index;
        public int amount;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(src_index);
            os.marshal(dst_index);
            os.marshal(amount);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            src_index = os.unmarshal_int();
            dst_index = os.unmarshal_int();
            amount = os.unmarshal_int();
        }
    }

    public int where;
    /// <summary>
    /// A separate int; nothing here checks it against req.Length.
    /// </summary>
    public int req_ok_count;
    public UEGSS2CMoveMultiItem.Req[] req;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(where);
        os.marshal(req_ok_count);
        os.compact_uint32(req == null ? 0u : (uint)req.Length);
        // Null slots are written as a default Req with all three ints 0, so the number of entries
        // matches the length prefix.
        for (int i = 0; req != null && i < req.Length; i++)
        {
            (req[i] != null ? req[i] : new UEGSS2CMoveMultiItem.Req()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        where = os.unmarshal_int();
        req_ok_count = os.unmarshal_int();
        int nreq = (int)os.uncompact_uint32();
        req = new UEGSS2CMoveMultiItem.Req[nreq];
        for (int i = 0; i < nreq; i++)
        {
            req[i] = new UEGSS2CMoveMultiItem.Req();
            req[i].UnMarshal(os);
        }
    }
}
