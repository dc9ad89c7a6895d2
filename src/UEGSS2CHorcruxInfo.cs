/*
 * Carries a list of Attr records and a trailing uint tid. The list goes first as a compact count
 * and that many records of four ints each, and tid follows the last record.
 */
using LANRAREL.Common;

public class UEGSS2CHorcruxInfo : UEGSCmd
{
    public class Attr
    {
        public int HorcruxID;
        public int HorcruxLevel;
        public int HorcruxStar;
        public int breakPro;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(HorcruxID);
            os.marshal(HorcruxLevel);
            os.marshal(HorcruxStar);
            os.marshal(breakPro);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            HorcruxID = os.unmarshal_int();
            HorcruxLevel = os.unmarshal_int();
            HorcruxStar = os.unmarshal_int();
            breakPro = os.unmarshal_int();
        }
    }

    public UEGSS2CHorcruxInfo.Attr[] attrs;
    public uint tid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(attrs == null ? 0u : (uint)attrs.Length);
        // A null element is written as a new Attr of four zero ints, so the number of records
        // always matches the count already sent.
        for (int i = 0; attrs != null && i < attrs.Length; i++)
        {
            (attrs[i] != null ? attrs[i] : new UEGSS2CHorcruxInfo.Attr()).Marshal(os);
        }
        os.marshal(tid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Exactly nattrs records must be read before tid; for a count of 2 that is eight ints and
        // then the uint.
        int nattrs = (int)os.uncompact_uint32();
        attrs = new UEGSS2CHorcruxInfo.Attr[nattrs];
        for (int i = 0; i < nattrs; i++)
        {
            attrs[i] = new UEGSS2CHorcruxInfo.Attr();
            attrs[i].UnMarshal(os);
        }
        tid = os.unmarshal_uint();
    }
}
