/*
 * RPC of type 872 pairing a GetEngagedNotifyReq argument with a GetEngagedNotifyRes result. Clone
 * builds a fresh instance, whose constructor sets type, then clones both parts into it.
 */
using LANRAREL;

namespace LANRAREL.IO
{
	internal class GetEngagedNotify : Rpc
	{
		public const int PROTOCOL_TYPE = 872;
		public GetEngagedNotify() : base()
		{
			type = PROTOCOL_TYPE;
			argument = new Rpcdata.GetEngagedNotifyReq();
			result = new Rpcdata.GetEngagedNotifyRes();
		}
		public override object Clone()
		{
			GetEngagedNotify _o_ = new GetEngagedNotify();
			_o_.argument = (Common.MarshalData)argument.Clone();
			_o_.result = (Common.MarshalData)result.Clone();
			return _o_;
		}
	}
}
