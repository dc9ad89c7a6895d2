/*
 * Command with id 1 that carries pos, dir, use_time, speed and move_mode. Each Vector3 goes on the
 * wire as its x, y and z floats, and UnMarshalBody must read every field in exactly the order
 * MarshalBody writes it.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSC2SPlayerMove : UEGSCmd
{
    public const ushort CMD_ID = 1;

    public UEGSC2SPlayerMove() : base(CMD_ID)
    {
    }

    public Vector3 pos;
    public Vector3 dir;
    public uint use_time;
    public float speed;
    public ushort move_mode;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir.x); os.marshal(dir.y); os.marshal(dir.z);
        os.marshal(use_time);
        os.marshal(speed);
        os.marshal(move_mode);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        // C# evaluates constructor arguments left to right, so the three reads fill x, y and z in
        // the order they were written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        use_time = os.unmarshal_uint();
        speed = os.unmarshal_float();
        move_mode = os.unmarshal_ushort();
    }
}
