/*
 * Sends a list of EquipIteam records after an int, equip_length, and a compact_uint32 element
 * count. Each EquipIteam has its own Marshal and UnMarshal, which the outer body calls once per
 * element in array order.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerEquipDetail : UEGSCmd
{
    public class EquipIteam
    {
        public uint tid;
        public uint expire_date;
        /// <summary>
        /// Raw bytes that this class doesn't interpret; they travel as a compact_uint32 length
        /// followed by one byte at a time.
        /// </summary>
        public byte[] content;
        public uint ProctypeState;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(expire_date);
            // Null content is written as length 0 and reads back as an empty array, not null.
            os.compact_uint32(content == null ? 0u : (uint)content.Length);
            for (int i = 0; content != null && i < content.Length; i++)
            {
                os.marshal(content[i]);
            }
            os.marshal(ProctypeState);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            expire_date = os.unmarshal_uint();
            int ncontent = (int)os.uncompact_uint32();
            content = new byte[ncontent];
            for (int i = 0; i < ncontent; i++)
            {
                content[i] = os.unmarshal_byte();
            }
            ProctypeState = os.unmarshal_uint();
        }
    }

    /// <summary>
    /// equip_length is sent on its own, and neither method checks it against equipIteams.Length, so
    /// the two values can differ.
    /// </summary>
    public int equip_length;
    public UEGSS2CPlayerEquipDetail.EquipIteam[] equipIteams;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(equip_length);
        os.compact_uint32(equipIteams == null ? 0u : (uint)equipIteams.Length);
        // Null entries are written as a default EquipIteam, so the reader still finds as many
        // records as the count says.
        for (int i = 0; equipIteams != null && i < equipIteams.Length; i++)
        {
            (equipIteams[i] != null ? equipIteams[i] : new UEGSS2CPlayerEquipDetail.EquipIteam()).Marshal(os);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        equip_length = os.unmarshal_int();
        int nequipIteams = (int)os.uncompact_uint32();
        equipIteams = new UEGSS2CPlayerEquipDetail.EquipIteam[nequipIteams];
        for (int i = 0; i < nequipIteams; i++)
        {
            // Each element is created before its UnMarshal call, so the array produced by a read
            // never holds nulls.
            equipIteams[i] = new UEGSS2CPlayerEquipDetail.EquipIteam();
            equipIteams[i].UnMarshal(os);
        }
    }
}
