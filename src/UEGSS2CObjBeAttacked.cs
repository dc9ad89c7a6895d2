/*
 * Carries damage, attacker, a flags enum, skill, a length-prefixed float array actAni,
 * attack_stage and victim. Both body methods follow this sequence, so attack_stage and victim are
 * reached only after all actAni floats are consumed.
 */
using LANRAREL.Common;

public class UEGSS2CObjBeAttacked : UEGSCmd
{
    public int damage;
    public long attacker;
    public UENetDef.GP_DAMAGE_FLAG flags;
    public int skill;
    public float[] actAni;
    public int attack_stage;
    public long victim;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(damage);
        os.marshal(attacker);
        // The enum goes on the wire as its int value and is cast back on read, so any int, even
        // one that matches no named flag, round-trips unchanged.
        os.marshal((int)flags);
        os.marshal(skill);
        os.compact_uint32(actAni == null ? 0u : (uint)actAni.Length);
        for (int i = 0; actAni != null && i < actAni.Length; i++)
        {
            os.marshal(actAni[i]);
        }
        os.marshal(attack_stage);
        os.marshal(victim);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        damage = os.unmarshal_int();
        attacker = os.unmarshal_long();
        flags = (UENetDef.GP_DAMAGE_FLAG)os.unmarshal_int();
        skill = os.unmarshal_int();
        int nactAni = (int)os.uncompact_uint32();
        actAni = new float[nactAni];
        for (int i = 0; i < nactAni; i++)
        {
            actAni[i] = os.unmarshal_float();
        }
        attack_stage = os.unmarshal_int();
        victim = os.unmarshal_long();
    }
}
