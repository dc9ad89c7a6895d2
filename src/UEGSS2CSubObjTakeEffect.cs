/*
 * The body order is int idPerform, long idTarget, three floats for pos, then long idSubObj.
 */
using LANRAREL.Common;
using UnityEngine;

public class UEGSS2CSubObjTakeEffect : UEGSCmd
{
    public int idPerform;
    public long idTarget;
    public Vector3 pos;
    public long idSubObj;

    protected override void MarshalBody(OctetsStreamLE os)
    {
        os.marshal(idPerform);
        os.marshal(idTarget);
        os.marshal(pos.x); os.marshal(pos.y); os.marshal(pos.z);
        os.marshal(idSubObj);
    }

    protected override void UnMarshalBody(OctetsStreamLE os)
    {
        idPerform = os.unmarshal_int();
        idTarget = os.unmarshal_long();
        // Constructor arguments are evaluated left to right, so the floats land in x, y and z as
        // written.
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        idSubObj = os.unmarshal_long();
    }
}
