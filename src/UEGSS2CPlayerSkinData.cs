/*
 * Carries a skin count plus an array of SkinInfo entries. Each entry is written as a long end_time
 * followed by a ushort unlock_skin_id. MarshalBody writes count, then a compact_uint32 array
 * length, then the entries, and UnMarshalBody reads them in the same order. Nothing ties count to
 * the array length.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerSkinData : UEGSCmd
{
    public class SkinInfo
    {
        public long end_time;
        public ushort unlock_skin_id;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(end_time);
            os.marshal(unlock_skin_id);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            end_time = os.unmarshal_long();
            unlock_skin_id = os.unmarshal_ushort();
        }
    }

    public int count;
    public UEGSS2CPlayerSkinData.SkinInfo[] skinInfo;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(count);
        // A null skinInfo array is sent as length 0, so the reader gets an empty array, never
        // null.
        os.compact_uint32(skinInfo == null ? 0u : (uint)skinInfo.Length);
        // A null element goes out as a new SkinInfo with end_time 0 and unlock_skin_id 0, so the
        // entries written always match the prefix.
        for (int i = 0; skinInfo != null && i < skinInfo.Length; i++)
        {
            (skinInfo[i] != null ? skinInfo[i] : new UEGSS2CPlayerSkinData.SkinInfo()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        count = os.unmarshal_int();
        // A length above int.MaxValue turns negative here, and the following array allocation
        // throws.
        int nskinInfo = (int)os.uncompact_uint32();
        skinInfo = new UEGSS2CPlayerSkinData.SkinInfo[nskinInfo];
        for (int i = 0; i < nskinInfo; i++)
        {
            skinInfo[i] = new UEGSS2CPlayerSkinData.SkinInfo();
            skinInfo[i].UnMarshal(os);
        }
    }
}
