/*
 * Sends two arrays around two scalars. First come the ChaosWarInfo entries through their own
 * Marshal and UnMarshal. Then come HelpTime as a byte and Refresh_timestamp as an int. Last come
 * the SacrificeAltarInfo entries, whose sacrifice_id, status and helper are written field by field
 * in this class. Each array carries a compact_uint32 length, and a null array goes out as length
 * 0. UnMarshalBody follows the same order, so the two scalar reads must stay between the two array
 * reads.
 */
using LANRAREL.Common;

public class UEGSS2CSacrifiteData : UEGSCmd
{
    public class ChaosWarInfoInfo
    {
        public uint ChaosWarTid;
        public int CommonItemNum;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(ChaosWarTid);
            os.marshal(CommonItemNum);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            ChaosWarTid = os.unmarshal_uint();
            CommonItemNum = os.unmarshal_int();
        }
    }

    public UEGSS2CSacrifiteData.ChaosWarInfoInfo[] ChaosWarInfo;
    public byte HelpTime;
    public int Refresh_timestamp;
    public SacrificeAltarInfo[] Infos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(ChaosWarInfo == null ? 0u : (uint)ChaosWarInfo.Length);
        for (int i = 0; ChaosWarInfo != null && i < ChaosWarInfo.Length; i++)
        {
            (ChaosWarInfo[i] != null ? ChaosWarInfo[i] : new UEGSS2CSacrifiteData.ChaosWarInfoInfo()).Marshal(os);
        }
        os.marshal(HelpTime);
        os.marshal(Refresh_timestamp);
        os.compact_uint32(Infos == null ? 0u : (uint)Infos.Length);
        for (int i = 0; Infos != null && i < Infos.Length; i++)
        {
            // Unlike the ChaosWarInfo loop, a null altar entry is replaced inside the Infos array
            // itself. Marshalling therefore changes the message object the caller holds.
            if (Infos[i] == null) Infos[i] = new SacrificeAltarInfo();
            os.marshal(Infos[i].sacrifice_id);
            os.marshal(Infos[i].status);
            os.marshal(Infos[i].helper);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int nChaosWarInfo = (int)os.uncompact_uint32();
        ChaosWarInfo = new UEGSS2CSacrifiteData.ChaosWarInfoInfo[nChaosWarInfo];
        for (int i = 0; i < nChaosWarInfo; i++)
        {
            ChaosWarInfo[i] = new UEGSS2CSacrifiteData.ChaosWarInfoInfo();
            ChaosWarInfo[i].UnMarshal(os);
        }
        HelpTime = os.unmarshal_byte();
        Refresh_timestamp = os.unmarshal_int();
        int nInfos = (int)os.uncompact_uint32();
        // Reading always creates a new SacrificeAltarInfo for each slot, so the array holds no
        // null entries after UnMarshalBody.
        Infos = new SacrificeAltarInfo[nInfos];
        for (int i = 0; i < nInfos; i++)
        {
            Infos[i] = new SacrificeAltarInfo();
            Infos[i].sacrifice_id = os.unmarshal_uint();
            Infos[i].status = os.unmarshal_byte();
            Infos[i].helper = os.unmarshal_long();
        }
    }
}
