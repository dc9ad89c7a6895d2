/*
 * Command 3003 carries a list of BuyInfo entries of six ints each. The body is a compact count
 * followed by each entry's fields in declaration order. UnMarshalBody reads the count, then
 * rebuilds that many entries field by field.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSC2SBuyFurniture : UEGSCmd
{
    public class BuyInfo
    {
        public int statu;
        public int tid;
        public int cellX;
        public int cellZ;
        public int dir;
        public int previewId;
    }

    public const ushort CMD_ID = 3003;

    public UEGSC2SBuyFurniture() : base(CMD_ID)
    {
    }

    public List<UEGSC2SBuyFurniture.BuyInfo> list;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null list goes out as a count of 0, the same as an empty one, and the loop's null
        // check then writes nothing.
        os.compact_uint32(list == null ? 0u : (uint)list.Count);
        for (int i = 0; list != null && i < list.Count; i++)
        {
            os.marshal(list[i].statu);
            os.marshal(list[i].tid);
            os.marshal(list[i].cellX);
            os.marshal(list[i].cellZ);
            os.marshal(list[i].dir);
            os.marshal(list[i].previewId);
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // Reading always builds a new list, which is empty for a count of 0.
        int n = (int)os.uncompact_uint32();
        list = new List<UEGSC2SBuyFurniture.BuyInfo>(n);
        for (int i = 0; i < n; i++)
        {
            UEGSC2SBuyFurniture.BuyInfo e = new UEGSC2SBuyFurniture.BuyInfo();
            e.statu = os.unmarshal_int();
            e.tid = os.unmarshal_int();
            e.cellX = os.unmarshal_int();
            e.cellZ = os.unmarshal_int();
            e.dir = os.unmarshal_int();
            e.previewId = os.unmarshal_int();
            list.Add(e);
        }
    }
}
