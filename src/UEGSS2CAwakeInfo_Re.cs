/*
 * Sends a size value and then a counted list of records, each holding lucky_id, star and advance
 * as three ints. The outer body methods hand each element to Info.Marshal and Info.UnMarshal, so
 * the field order inside Info fixes the layout of every list entry.
 */
using LANRAREL.Common;

public class UEGSS2CAwakeInfo_Re : UEGSCmd
{
    public class Info
    {
        public int lucky_id;
        public int star;
        public int advance;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(lucky_id);
            os.marshal(star);
            os.marshal(advance);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            lucky_id = os.unmarshal_int();
            star = os.unmarshal_int();
            advance = os.unmarshal_int();
        }
    }

    public int size;
    public UEGSS2CAwakeInfo_Re.Info[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(size);
        // The length prefix comes from infos itself, not from size, and the two are not checked
        // against each other; a null array is sent as a count of zero.
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        // A null element is still written, as a fresh Info with all three fields zero, so the
        // count stays true: two entries with the second null emit six ints after the prefix.
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CAwakeInfo_Re.Info()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        size = os.unmarshal_int();
        int ninfos = (int)os.uncompact_uint32();
        // The array is rebuilt from the stream on every read, so afterwards it is never null, only
        // possibly empty.
        infos = new UEGSS2CAwakeInfo_Re.Info[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CAwakeInfo_Re.Info();
            infos[i].UnMarshal(os);
        }
    }
}
