/*
 * Sends a size value, a counted list of skin entries, and finally the current skin ID. Each entry
 * holds a lose timestamp and a skin ID. Because the list sits between two plain ints, cur_skin_id
 * can only be read after every entry.
 */
using LANRAREL.Common;

public class UEGSS2CChatSkin_RE : UEGSCmd
{
    public class Info
    {
        public int lose_timestamp;
        public int skin_id;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(lose_timestamp);
            os.marshal(skin_id);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            lose_timestamp = os.unmarshal_int();
            skin_id = os.unmarshal_int();
        }
    }

    public int size;
    public UEGSS2CChatSkin_RE.Info[] infos;
    public int cur_skin_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // size is sent separately and is not compared with infos.Length.
        os.marshal(size);
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        // Null entries are written as zeroed Info objects of two ints each, keeping the count
        // accurate.
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CChatSkin_RE.Info()).Marshal(os);
        }
        os.marshal(cur_skin_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        size = os.unmarshal_int();
        int ninfos = (int)os.uncompact_uint32();
        infos = new UEGSS2CChatSkin_RE.Info[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CChatSkin_RE.Info();
            infos[i].UnMarshal(os);
        }
        // Read last, matching its place after the list in MarshalBody.
        cur_skin_id = os.unmarshal_int();
    }
}
