/*
 * Carries an int where followed by a length-prefixed list of Req pairs, each pair a source index
 * and a destination index.
 */
using LANRAREL.Common;

public class UEGSS2CSortInventory : UEGSCmd
{
    /// <summary>
    /// One move in the list: srcIndex is written before dstIndex, and UnMarshal reads them back in
    /// that order.
    /// </summary>
    public class Req
    {
        public int srcIndex;
        public int dstIndex;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(srcIndex);
            os.marshal(dstIndex);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            srcIndex = os.unmarshal_int();
            dstIndex = os.unmarshal_int();
        }
    }

    public int where;
    public UEGSS2CSortInventory.Req[] req;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(where);
        // For a req of length 2, this writes prefix 2 then four ints; a null req writes 0 and the
        // reader builds an empty array. Null entries go out as default Req values.
        os.compact_uint32(req == null ? 0u : (uint)req.Length);
        for (int i = 0; req != null && i < req.Length; i++)
        {
            (req[i] != null ? req[i] : new UEGSS2CSortInventory.Req()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        where = os.unmarshal_int();
        int nreq = (int)os.uncompact_uint32();
        req = new UEGSS2CSortInventory.Req[nreq];
        for (int i = 0; i < nreq; i++)
        {
            req[i] = new UEGSS2CSortInventory.Req();
            req[i].UnMarshal(os);
        }
    }
}
