/*
 * Type 88 request with only a role id and uclient_sid, marshalled and unmarshalled in that order.
 * GetGameConfig_Re (89) carries the answer.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetGameConfig : Protocol
	{
		public long roleid;
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 88;

		public GetGameConfig() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetGameConfig _o_ = new GetGameConfig();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes through 128.
			return size <= 128;
		}
	}
}
