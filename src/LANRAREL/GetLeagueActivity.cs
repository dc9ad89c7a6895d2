/*
 * Type 980 request carrying roleid, uclient_sid and a one-byte activity_type, in that order both
 * ways. GetLeagueActivity_Re (981) answers with a location and an open_state.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueActivity : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// A byte, so only values 0 to 255 fit; the reply uses the same width.
		/// </summary>
		public byte activity_type;

		public const int PROTOCOL_TYPE = 980;

		public GetLeagueActivity() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			activity_type = (byte)0L;
		}

		public override object Clone()
		{
			GetLeagueActivity _o_ = new GetLeagueActivity();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.activity_type = activity_type;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.activity_type);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.activity_type);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 64 are accepted.
			return size <= 64;
		}
	}
}
