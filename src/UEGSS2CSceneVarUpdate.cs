/*
 * Sends an int-to-int map as a compact_uint32 pair count followed by key, value pairs. A null map
 * is sent as count 0 and reads back as an empty dictionary.
 */
using System.Collections.Generic;
using LANRAREL.Common;

public class UEGSS2CSceneVarUpdate : UEGSCmd
{
    public Dictionary<int, int> data;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.compact_uint32(data == null ? 0u : (uint)data.Count);
        if (data != null)
        {
            // Pairs go out in the dictionary's enumeration order, which Dictionary does not
            // define, so equal maps may produce pairs in different byte order.
            foreach (var i in data)
            {
                os.marshal(i.Key);
                os.marshal(i.Value);
            }
        }
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        int ndata = (int)os.uncompact_uint32();
        data = new Dictionary<int, int>();
        for (int i = 0; i < ndata; i++)
        {
            int ki = default(int);
            int vi = default(int);
            ki = os.unmarshal_int();
            vi = os.unmarshal_int();
            // The indexer overwrites existing keys, so a repeated key keeps its later value. Pairs
            // (5,1) then (5,2) leave data[5] equal to 2 and Count equal to 1.
            data[ki] = vi;
        }
    }
}
