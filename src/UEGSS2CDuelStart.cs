/*
 * Carries a single player ID, written and read as one long.
 */
using LANRAREL.Common;

public class UEGSS2CDuelStart : UEGSCmd
{
    public long player_id;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(player_id);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_id = os.unmarshal_long();
    }
}
