/*
 * Sends a long exp, an int reason, the param enum as an int, a three-float position and an int
 * expType. Reading mirrors that order. The enum travels as its underlying int value.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CReceiveExp : UEGSCmd
{
    public long exp;
    public int reason;
    public UELeagueActivityMan.LeagueActivityType param;
    public Vector3 pos;
    public int expType;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(exp);
        os.marshal(reason);
        os.marshal((int)param);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(expType);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        exp = os.unmarshal_long();
        reason = os.unmarshal_int();
        // The cast accepts any int, including values that name no LeagueActivityType member.
        param = (UELeagueActivityMan.LeagueActivityType)os.unmarshal_int();
        // Vector3 arguments are evaluated left to right, so the floats fill x, y and z in the
        // order they were written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        expType = os.unmarshal_int();
    }
}
