/*
 * Sends six appearance fields in a fixed order: two ints, a uint, another int, the float scale and
 * a long npcid. Each value is read back with the matching width in the same order. If one type
 * changes, the bytes of every later field shift.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerPortraitInfo : UEGSCmd
{
    public int prof;
    public int gender;
    public uint skin_id;
    public int weapon_tid;
    public float scale;
    public long npcid;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(prof);
        os.marshal(gender);
        os.marshal(skin_id);
        os.marshal(weapon_tid);
        os.marshal(scale);
        os.marshal(npcid);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        prof = os.unmarshal_int();
        gender = os.unmarshal_int();
        skin_id = os.unmarshal_uint();
        weapon_tid = os.unmarshal_int();
        scale = os.unmarshal_float();
        npcid = os.unmarshal_long();
    }
}
