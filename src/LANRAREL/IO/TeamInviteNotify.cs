/*
 * Pairs protocol type 607 with a TeamInviteNotifyReq argument and a TeamInviteNotifyRes result.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL.IO {
    internal class TeamInviteNotify : Rpc {
	public const int PROTOCOL_TYPE = 607;
	public TeamInviteNotify() {
	    type = PROTOCOL_TYPE;
	    argument = new Rpcdata.TeamInviteNotifyReq();
	    result = new Rpcdata.TeamInviteNotifyRes();
	}

	public override object Clone() {
	    TeamInviteNotify rpc = new TeamInviteNotify();
	    // The new instance's own fresh argument and result are replaced by clones of this call's
	    // argument and result.
	    rpc.argument = ((MarshalData)argument.Clone());
	    rpc.result = ((MarshalData)result.Clone());
	    return rpc;
	}
    }
}
