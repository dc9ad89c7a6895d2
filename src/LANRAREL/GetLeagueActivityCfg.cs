/*
 * Type 984 request carrying roleid, uclient_sid and act_type, read and written in that order.
 * GetLeagueActivityCfg_Re (985) returns an act_type with a remain_time.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueActivityCfg : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// This is a uint, while GetLeagueActivity uses a byte activity_type, so the two fields
		/// take different space on the wire.
		/// </summary>
		public uint act_type;

		public const int PROTOCOL_TYPE = 984;

		public GetLeagueActivityCfg() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			act_type = (uint)0L;
		}

		public override object Clone()
		{
			GetLeagueActivityCfg _o_ = new GetLeagueActivityCfg();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.act_type = act_type;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.act_type);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.act_type);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 pass.
			return size <= 1024;
		}
	}
}
