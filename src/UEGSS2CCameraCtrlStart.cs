/*
 * Carries a target ID, a position and a duration in seconds. The position is sent as three
 * separate floats between the uint ID and the duration.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CCameraCtrlStart : UEGSCmd
{
    public uint targetid;
    public Vector3 pos;
    public float durationsec;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(targetid);
        // The x, y, z order here must match the constructor argument order used when reading.
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(durationsec);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        targetid = os.unmarshal_uint();
        // C# evaluates arguments left to right, so the three reads fill x, y and z in stream
        // order.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        durationsec = os.unmarshal_float();
    }
}
