/*
 * Type 873 message made only of fixed-size values: a retcode, the requesting role, the target role
 * and uclient_sid. Clone copies each by assignment, and marshal and unmarshal handle them in the
 * same order. requestor and target therefore can't be swapped on one side without the other side
 * misreading them.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetEngagedResponse : Protocol
	{
		public int retcode;
		public long requestor; //申请求婚的角色
		public long target; //被求婚的角色
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 873;

		public GetEngagedResponse() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			requestor = 0L;
			target = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetEngagedResponse _o_ = new GetEngagedResponse();
			_o_.retcode = retcode;
			_o_.requestor = requestor;
			_o_.target = target;
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			_os_.marshal(this.requestor);
			_os_.marshal(this.target);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.requestor);
			_os_.unmarshal(ref this.target);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 512 are accepted.
			return size <= 512;
		}
	}
}
