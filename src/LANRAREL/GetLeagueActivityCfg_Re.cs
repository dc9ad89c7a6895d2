/*
 * Reply of type 985 made only of fixed-size values: retcode, roleid, uclient_sid, act_type and
 * remain_time. Clone copies each by assignment. marshal and unmarshal keep the same five-field
 * order so the two ends agree field for field.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueActivityCfg_Re : Protocol
	{
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public uint act_type;
		/// <summary>
		/// A signed int, so negative values can be represented; this code doesn't fix the unit.
		/// </summary>
		public int remain_time;

		public const int PROTOCOL_TYPE = 985;

		public GetLeagueActivityCfg_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			roleid = 0L;
			uclient_sid = (uint)0L;
			act_type = (uint)0L;
			remain_time = (int)0L;
		}

		public override object Clone()
		{
			GetLeagueActivityCfg_Re _o_ = new GetLeagueActivityCfg_Re();
			_o_.retcode = retcode;
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.act_type = act_type;
			_o_.remain_time = remain_time;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.act_type);
			_os_.marshal(this.remain_time);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.act_type);
			_os_.unmarshal(ref this.remain_time);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 pass, the same bound as the request.
			return size <= 1024;
		}
	}
}
