/*
 * Command 5 carries a skill cast: from_user, skill_id, target, pos, push_dir, ignore_inner_cnt and
 * qte_level. Each Vector3 goes out as three floats, x, y then z, and comes back as a new Vector3
 * built from three reads.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSC2SCastSkill : UEGSCmd
{
    public const ushort CMD_ID = 5;

    public UEGSC2SCastSkill() : base(CMD_ID)
    {
    }

    public bool from_user;
    public int skill_id;
    public long target;
    public Vector3 pos;
    public Vector3 push_dir;
    public bool ignore_inner_cnt;
    public int qte_level;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(from_user);
        os.marshal(skill_id);
        os.marshal(target);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(push_dir.x); os.marshal(push_dir.y); os.marshal(push_dir.z);
        os.marshal(ignore_inner_cnt);
        os.marshal(qte_level);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        from_user = os.unmarshal_boolean();
        skill_id = os.unmarshal_int();
        target = os.unmarshal_long();
        // C# evaluates arguments left to right, so the three reads fill x, y and z in the order
        // they were written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        push_dir = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        ignore_inner_cnt = os.unmarshal_boolean();
        qte_level = os.unmarshal_int();
    }
}
