/*
 * Pairs protocol type 606 with a TeamInviteRqstReq argument and a TeamInviteRqstRes result.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL.IO {
    internal class TeamInviteRqst : Rpc {
	public const int PROTOCOL_TYPE = 606;
	public TeamInviteRqst() {
	    type = PROTOCOL_TYPE;
	    argument = new Rpcdata.TeamInviteRqstReq();
	    result = new Rpcdata.TeamInviteRqstRes();
	}

	public override object Clone() {
	    TeamInviteRqst rpc = new TeamInviteRqst();
	    // The new instance's own fresh argument and result are replaced by clones of this call's
	    // argument and result.
	    rpc.argument = ((MarshalData)argument.Clone());
	    rpc.result = ((MarshalData)result.Clone());
	    return rpc;
	}
    }
}
