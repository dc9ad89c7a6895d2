// Stands in for the game server's calls to a client: on the call's protocol type, a request (the
// call id with its top bit set) with its argument, or an answer with its result.
using LANRAREL;
using LANRAREL.Common;

public class GSRpc : Protocol
{
    public const uint REQUEST = 0x80000000;

    private readonly uint mXid;
    private readonly MarshalData mBody;

    public GSRpc(int type, uint xid, MarshalData body) : base(type)
    {
        mXid = xid;
        mBody = body;
    }

    public override object Clone()
    {
        return new GSRpc(getProtocolType(), mXid, mBody);
    }

    public override OctetsStream marshal(OctetsStream os)
    {
        return os.marshal(mXid).marshal(mBody);
    }

    public override OctetsStream unmarshal(OctetsStream os)
    {
        return os;
    }
}
