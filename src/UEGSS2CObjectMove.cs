/*
 * Describes a movement update for object id: facing, position, flags, timing and speed, serialized
 * in declaration order with id last.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CObjectMove : UEGSCmd
{
    public int face_dir;
    public Vector3 pos;
    public ushort flags;
    public int use_time;
    public int speed;
    public long id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(face_dir);
        // Position goes out as three separate floats in x, y, z order, and UnMarshalBody rebuilds
        // the Vector3 from them in that same order.
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(flags);
        os.marshal(use_time);
        os.marshal(speed);
        os.marshal(id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        face_dir = os.unmarshal_int();
        // C# evaluates constructor arguments left to right, so the three reads land in x, y and z
        // exactly as they were written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        flags = os.unmarshal_ushort();
        use_time = os.unmarshal_int();
        speed = os.unmarshal_int();
        id = os.unmarshal_long();
    }
}
