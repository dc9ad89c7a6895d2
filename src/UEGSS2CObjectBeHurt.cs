/*
 * Carries a bool self_is_attacker, a long attackerId and an int damage, read back in that order
 * with the matching typed calls.
 */
using LANRAREL.Common;

public class UEGSS2CObjectBeHurt : UEGSCmd
{
    public bool self_is_attacker;
    public long attackerId;
    public int damage;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(self_is_attacker);
        os.marshal(attackerId);
        os.marshal(damage);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        self_is_attacker = os.unmarshal_boolean();
        attackerId = os.unmarshal_long();
        damage = os.unmarshal_int();
    }
}
