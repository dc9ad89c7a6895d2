using LANRAREL.Common;
using UnityEngine;

/// <summary>
/// A matter (a mine or a dropped item) as the server describes it when it comes into sight.
/// </summary>
public class InfoMatter
{
    public long mid;
    public uint tid;
    public Vector3 pos;
    public byte dir;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(mid);
        os.marshal(tid);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir);
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        mid = os.unmarshal_long();
        tid = os.unmarshal_uint();
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = os.unmarshal_byte();
    }
}
