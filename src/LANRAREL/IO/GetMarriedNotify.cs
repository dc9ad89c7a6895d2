/*
 * Defines the Rpc for type 884, pairing a GetMarriedNotifyReq argument with a GetMarriedNotifyRes
 * result.
 */
namespace LANRAREL.IO
{

	class GetMarriedNotify : Rpc
	{
		public const int PROTOCOL_TYPE = 884;

		public GetMarriedNotify()
		{
			// Clone needs no copy of type, because the new object's constructor sets it again
			// here.
			type = PROTOCOL_TYPE;
			argument = new global::LANRAREL.Rpcdata.GetMarriedNotifyReq();
			result = new global::LANRAREL.Rpcdata.GetMarriedNotifyRes();
		}

		public override object Clone()
		{
			GetMarriedNotify o = new GetMarriedNotify();
			o.argument = (global::LANRAREL.Common.MarshalData)this.argument.Clone();
			o.result = (global::LANRAREL.Common.MarshalData)this.result.Clone();
			return o;
		}

	}
}
