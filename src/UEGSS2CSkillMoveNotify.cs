/*
 * Carries a position as three floats, then an int type, a float height, a uint duration and a long
 * who, in that order.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CSkillMoveNotify : UEGSCmd
{
    public Vector3 pos;
    public int type;
    public float height;
    public uint duration;
    public long who;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(type);
        os.marshal(height);
        os.marshal(duration);
        os.marshal(who);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // C# evaluates constructor arguments left to right, so the three float reads fill x, y and
        // z in the order MarshalBody wrote them.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        type = os.unmarshal_int();
        height = os.unmarshal_float();
        duration = os.unmarshal_uint();
        who = os.unmarshal_long();
    }
}
