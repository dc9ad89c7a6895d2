/*
 * Carries inst_id and dir as ints, pos as a Vector3, and a byte reason.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CNotifyHostPos : UEGSCmd
{
    public int inst_id;
    public int dir;
    public Vector3 pos;
    public byte reason;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(inst_id);
        os.marshal(dir);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(reason);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        inst_id = os.unmarshal_int();
        dir = os.unmarshal_int();
        // C# evaluates constructor arguments left to right, so the three reads fill x, y and z in
        // the order MarshalBody wrote them.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        reason = os.unmarshal_byte();
    }
}
