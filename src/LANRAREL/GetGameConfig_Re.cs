/*
 * Reply of type 89: a result code, the role id, a game_config payload held as OctetsStreamLE, and
 * uclient_sid. The payload is written and read as a single Octets value between roleid and
 * uclient_sid, and its contents are not parsed here.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetGameConfig_Re : Protocol
	{
		public int result;
		public long roleid;
		public LANRAREL.Common.OctetsStreamLE game_config;
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 89;

		public GetGameConfig_Re() : base(PROTOCOL_TYPE)
		{
			result = (int)0L;
			roleid = 0L;
			game_config = new LANRAREL.Common.OctetsStreamLE();
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetGameConfig_Re _o_ = new GetGameConfig_Re();
			_o_.result = result;
			_o_.roleid = roleid;
			_o_.game_config = (LANRAREL.Common.OctetsStreamLE)game_config.Clone();
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.result);
			_os_.marshal(this.roleid);
			// The cast to Common.Octets picks the Octets overload, so the payload travels as one
			// octets value rather than through a Marshal path.
			_os_.marshal((Common.Octets)this.game_config);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.result);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal((Common.Octets)this.game_config);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024000 (1000 × 1024), room for a large config payload.
			return size <= 1024000;
		}
	}
}
