/*
 * Sends a position as three floats in x, y, z order, then the player id and the revive type. When
 * reading, C# evaluates the Vector3 constructor arguments left to right, so the first float read
 * becomes x.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CPlayerRevive : UEGSCmd
{
    public Vector3 pos;
    public long idPlayer;
    public int sReviveType;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(idPlayer);
        os.marshal(sReviveType);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        idPlayer = os.unmarshal_long();
        sReviveType = os.unmarshal_int();
    }
}
