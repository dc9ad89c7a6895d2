/*
 * Carries two player IDs and an int type, written as long, long, int.
 */
using LANRAREL.Common;

public class UEGSS2CDuelBroadcastInfo : UEGSCmd
{
    /// <summary>
    /// Default numbering makes REQUEST 0, REPLY_RECV 1, REPLY_REJECT 2 and REPLY_TIMEOUT 3. The
    /// body methods send type as a plain int with no range check.
    /// </summary>
    public enum STATE
    {
        REQUEST,
        REPLY_RECV,
        REPLY_REJECT,
        REPLY_TIMEOUT,
    }

    public long player_id_1;
    public long player_id_2;
    public int type;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(player_id_1);
        os.marshal(player_id_2);
        os.marshal(type);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        player_id_1 = os.unmarshal_long();
        player_id_2 = os.unmarshal_long();
        type = os.unmarshal_int();
    }
}
