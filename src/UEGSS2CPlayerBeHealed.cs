/*
 * Names the healer by id and gives heal_life as an int; the long comes first on the wire in both
 * directions.
 */
using LANRAREL.Common;

public class UEGSS2CPlayerBeHealed : UEGSCmd
{
    public long healer;
    public int heal_life;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(healer);
        os.marshal(heal_life);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        healer = os.unmarshal_long();
        heal_life = os.unmarshal_int();
    }
}
