/*
 * Carries a length-prefixed array of house_info records and nothing else; each record writes its
 * own five fields in turn.
 */
using LANRAREL.Common;

public class UEGSS2CSyncHouseInfo : UEGSCmd
{
    /// <summary>
    /// One house: int house_id, long owner_id, string owner_name, then statu and vip_level as ints.
    /// </summary>
    public class house_info
    {
        public int house_id;
        public long owner_id;
        public string owner_name;
        public int statu;
        public int vip_level;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(house_id);
            os.marshal(owner_id);
            os.marshal(owner_name);
            os.marshal(statu);
            os.marshal(vip_level);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            house_id = os.unmarshal_int();
            owner_id = os.unmarshal_long();
            owner_name = os.unmarshal_String();
            statu = os.unmarshal_int();
            vip_level = os.unmarshal_int();
        }
    }

    public UEGSS2CSyncHouseInfo.house_info[] infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null infos writes prefix 0; a null entry is sent as a default house_info, so the count
        // on the wire always equals infos.Length.
        os.compact_uint32(infos == null ? 0u : (uint)infos.Length);
        for (int i = 0; infos != null && i < infos.Length; i++)
        {
            (infos[i] != null ? infos[i] : new UEGSS2CSyncHouseInfo.house_info()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // The reader sizes the array from this prefix alone; 0 gives an empty array rather than
        // null.
        int ninfos = (int)os.uncompact_uint32();
        infos = new UEGSS2CSyncHouseInfo.house_info[ninfos];
        for (int i = 0; i < ninfos; i++)
        {
            infos[i] = new UEGSS2CSyncHouseInfo.house_info();
            infos[i].UnMarshal(os);
        }
    }
}
