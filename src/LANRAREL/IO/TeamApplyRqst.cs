/*
 * Defines the RPC for protocol type 605: the constructor attaches fresh argument and result
 * payloads, and Clone gives the copy its own clones of both.
 */
using LANRAREL.Rpcdata;

namespace LANRAREL.IO
{
class TeamApplyRqst : Rpc
{
	public const int PROTOCOL_TYPE = 605;

    public TeamApplyRqst() 
    {
        type = PROTOCOL_TYPE;
        argument = new TeamApplyRqstReq();
        result = new TeamApplyRqstRes();
    }

	public override object Clone()
	{
		TeamApplyRqst ret = new TeamApplyRqst();
		ret.argument = (Common.MarshalData)argument.Clone();
		ret.result = (Common.MarshalData)result.Clone();
		return ret;
	}
}
}
