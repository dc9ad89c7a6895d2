/*
 * Syncs a block of eleven fields: five ints, a float livability, two more ints, two bools and a
 * final int comfortLevel. The two methods list the fields in the same order with matching types,
 * so each read call must keep both the position and the type of its write.
 */
using LANRAREL.Common;

public class UEGSS2CHostHomeInfoSync : UEGSCmd
{
    public int house_id;
    public int world_id;
    public int tid;
    public int time;
    public int state;
    public float livability;
    public int maintainstate;
    public int house_tid;
    public bool ishavemaid;
    public bool is_have_gift;
    public int comfortLevel;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(house_id);
        os.marshal(world_id);
        os.marshal(tid);
        os.marshal(time);
        os.marshal(state);
        os.marshal(livability);
        os.marshal(maintainstate);
        os.marshal(house_tid);
        os.marshal(ishavemaid);
        os.marshal(is_have_gift);
        os.marshal(comfortLevel);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        house_id = os.unmarshal_int();
        world_id = os.unmarshal_int();
        tid = os.unmarshal_int();
        time = os.unmarshal_int();
        state = os.unmarshal_int();
        livability = os.unmarshal_float();
        maintainstate = os.unmarshal_int();
        house_tid = os.unmarshal_int();
        // The two bools sit between house_tid and comfortLevel, so comfortLevel is read only after
        // both flags.
        ishavemaid = os.unmarshal_boolean();
        is_have_gift = os.unmarshal_boolean();
        comfortLevel = os.unmarshal_int();
    }
}
