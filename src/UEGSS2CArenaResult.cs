/*
 * Reports an arena outcome as a compact-counted list of roleId/battle_faction pairs followed by
 * win_faction, and UnMarshalBody reads the same sequence.
 */
using LANRAREL.Common;

public class UEGSS2CArenaResult : UEGSCmd
{
    public class Info
    {
        public long roleId;
        public byte battle_faction;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(roleId);
            os.marshal(battle_faction);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            roleId = os.unmarshal_long();
            battle_faction = os.unmarshal_byte();
        }
    }

    public UEGSS2CArenaResult.Info[] info;
    public byte win_faction;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null info array is sent as count 0, and null entries as a default Info (roleId 0,
        // faction 0), so decoding always returns a non-null array.
        os.compact_uint32(info == null ? 0u : (uint)info.Length);
        for (int i = 0; info != null && i < info.Length; i++)
        {
            (info[i] != null ? info[i] : new UEGSS2CArenaResult.Info()).Marshal(os);
        }
        // win_faction follows the last Info record, so the reader reaches it only after consuming
        // every counted entry.
        os.marshal(win_faction);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ninfo = (int)os.uncompact_uint32();
        info = new UEGSS2CArenaResult.Info[ninfo];
        for (int i = 0; i < ninfo; i++)
        {
            info[i] = new UEGSS2CArenaResult.Info();
            info[i].UnMarshal(os);
        }
        win_faction = os.unmarshal_byte();
    }
}
