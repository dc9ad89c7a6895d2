/*
 * Command with id 58 that carries a list of PutFurniture entries. MarshalBody writes a compact
 * element count and then each entry through PutFurniture.Marshal. UnMarshalBody reads the count
 * and then that many entries through PutFurniture.UnMarshal, so the two entry methods must keep
 * the same field order.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSC2SPutFurniture : UEGSCmd
{
    public class PutFurniture
    {
        public long index;
        public int dir;
        public int cellX;
        public int cellZ;
        public int statu;
        public int tid;

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(index);
            os.marshal(dir);
            os.marshal(cellX);
            os.marshal(cellZ);
            os.marshal(statu);
            os.marshal(tid);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            index = os.unmarshal_long();
            dir = os.unmarshal_int();
            cellX = os.unmarshal_int();
            cellZ = os.unmarshal_int();
            statu = os.unmarshal_int();
            tid = os.unmarshal_int();
        }
    }

    public const ushort CMD_ID = 58;

    public UEGSC2SPutFurniture() : base(CMD_ID)
    {
    }

    public List<UEGSC2SPutFurniture.PutFurniture> list;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        // A null list is sent as count 0, so after a round trip the receiver gets an empty list
        // rather than null.
        os.compact_uint32(list == null ? 0u : (uint)list.Count);
        if (list != null)
        {
            foreach (UEGSC2SPutFurniture.PutFurniture e in list)
            {
                e.Marshal(os);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // The list is always replaced and its capacity is set before any entry is read. A count
        // above int.MaxValue turns negative in this cast, and the List constructor then throws
        // ArgumentOutOfRangeException.
        int n = (int)os.uncompact_uint32();
        list = new List<UEGSC2SPutFurniture.PutFurniture>(n);
        for (int i = 0; i < n; i++)
        {
            UEGSC2SPutFurniture.PutFurniture e = new UEGSC2SPutFurniture.PutFurniture();
            e.UnMarshal(os);
            list.Add(e);
        }
    }
}
