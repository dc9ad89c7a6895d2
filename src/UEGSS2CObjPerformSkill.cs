/*
 * Carries target and who as longs, a length-prefixed float array actParam, two Vector3 positions
 * each preceded by an int (has_performpos and self_pos_change), and several int counters and
 * times. Both body methods walk the same fixed sequence, so the final who is reached only after
 * actParam and both vectors are consumed.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CObjPerformSkill : UEGSCmd
{
    public long target;
    public int skill;
    public int stage;
    public float[] actParam;
    public int has_performpos;
    public Vector3 perform_pos;
    public int self_pos_change;
    public Vector3 self_pos;
    public int level;
    public int cycle_count;
    public int perform_time;
    public int charge_time;
    public int charge_time_max;
    public long who;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(target);
        os.marshal(skill);
        os.marshal(stage);
        os.compact_uint32(actParam == null ? 0u : (uint)actParam.Length);
        for (int i = 0; actParam != null && i < actParam.Length; i++)
        {
            os.marshal(actParam[i]);
        }
        os.marshal(has_performpos);
        // perform_pos is written as three floats whatever has_performpos holds, so the layout is
        // fixed and a reader cannot skip it.
        os.marshal(perform_pos.x); os.marshal(perform_pos.y); os.marshal(perform_pos.z);
        os.marshal(self_pos_change);
        os.marshal(self_pos.x); os.marshal(self_pos.y); os.marshal(self_pos.z);
        os.marshal(level);
        os.marshal(cycle_count);
        os.marshal(perform_time);
        os.marshal(charge_time);
        os.marshal(charge_time_max);
        os.marshal(who);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        target = os.unmarshal_long();
        skill = os.unmarshal_int();
        stage = os.unmarshal_int();
        int nactParam = (int)os.uncompact_uint32();
        actParam = new float[nactParam];
        for (int i = 0; i < nactParam; i++)
        {
            actParam[i] = os.unmarshal_float();
        }
        has_performpos = os.unmarshal_int();
        // C# evaluates arguments left to right, so x, y and z are read in the order they were
        // written; the same holds for self_pos below.
        perform_pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        self_pos_change = os.unmarshal_int();
        self_pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        level = os.unmarshal_int();
        cycle_count = os.unmarshal_int();
        perform_time = os.unmarshal_int();
        charge_time = os.unmarshal_int();
        charge_time_max = os.unmarshal_int();
        who = os.unmarshal_long();
    }
}
