/*
 * Carries two player IDs with the int result between them, so the stream order is long, int, long.
 * This order differs from the field-type grouping elsewhere.
 */
using LANRAREL.Common;

public class UEGSS2CDuelResult : UEGSCmd
{
    public long player_id_1;
    public int result;
    public long player_id_2;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(player_id_1);
        os.marshal(result);
        os.marshal(player_id_2);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_id_1 = os.unmarshal_long();
        result = os.unmarshal_int();
        player_id_2 = os.unmarshal_long();
    }
}
