/*
 * Serializes a sub-object as one flat record: ids, position, a one-byte facing, motion floats,
 * weapon fields, extend mask, and center last as three more floats. Marshal and UnMarshal must
 * keep this order field for field.
 */
using LANRAREL.Common;
using UnityEngine;

/// <summary>
/// A sub-object (a summon or a flying weapon) as the server describes it when it comes into sight.
/// </summary>
public class InfoSubObj
{
    public long sid;
    public uint tid;
    public long owner_id;
    public long target_id;
    public Vector3 pos;
    public byte dir;
    public float speed;
    public float height;
    public uint weapon_tid;
    public int weapon_mid;
    public int reinforce_level;
    public float angle_speed;
    public float cur_move_distance;
    public float cur_delay_time;
    public int extend_mask;
    public Vector3 center;

    /// <summary>
    /// Every field is a value type, so no null checks are needed before writing.
    /// </summary>
    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(sid);
        os.marshal(tid);
        os.marshal(owner_id);
        os.marshal(target_id);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(dir);
        os.marshal(speed);
        os.marshal(height);
        os.marshal(weapon_tid);
        os.marshal(weapon_mid);
        os.marshal(reinforce_level);
        os.marshal(angle_speed);
        os.marshal(cur_move_distance);
        os.marshal(cur_delay_time);
        os.marshal(extend_mask);
        // center is written after extend_mask, so a reader must take it as the final three floats.
        os.marshal(center.x); os.marshal(center.y); os.marshal(center.z);
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        sid = os.unmarshal_long();
        tid = os.unmarshal_uint();
        owner_id = os.unmarshal_long();
        target_id = os.unmarshal_long();
        // C# evaluates arguments left to right, so the three reads fill x, y and z in the order
        // they were written; center below relies on the same rule.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        dir = os.unmarshal_byte();
        speed = os.unmarshal_float();
        height = os.unmarshal_float();
        weapon_tid = os.unmarshal_uint();
        weapon_mid = os.unmarshal_int();
        reinforce_level = os.unmarshal_int();
        angle_speed = os.unmarshal_float();
        cur_move_distance = os.unmarshal_float();
        cur_delay_time = os.unmarshal_float();
        extend_mask = os.unmarshal_int();
        center = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
    }
}
