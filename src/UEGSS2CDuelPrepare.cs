/*
 * Carries a player ID as a long, followed by a delay as an int.
 */
using LANRAREL.Common;

public class UEGSS2CDuelPrepare : UEGSCmd
{
    public long player_id;
    public int delay;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(player_id);
        os.marshal(delay);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_id = os.unmarshal_long();
        delay = os.unmarshal_int();
    }
}
