/*
 * Carries who, an objectState bit set, an on/off int and a position, serialized in that order with
 * the position as three floats.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CObjetSealChange : UEGSCmd
{
    public long who;
    public ulong objectState;
    public int isOn;
    public Vector3 pos;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(who);
        // The ulong is sent through the long overload, and the cast keeps the bits in the default
        // unchecked context, so ulong.MaxValue goes out as -1 and reads back as ulong.MaxValue.
        os.marshal((long)objectState);
        os.marshal(isOn);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        who = os.unmarshal_long();
        objectState = (ulong)os.unmarshal_long();
        isOn = os.unmarshal_int();
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
    }
}
