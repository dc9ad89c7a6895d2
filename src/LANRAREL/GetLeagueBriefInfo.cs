/*
 * Type 957 request naming a league by league_id alongside roleid and uclient_sid, written and read
 * in that order. All three are plain values, copied by assignment in Clone.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueBriefInfo : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// A long like roleid, so the two ids are told apart only by their position on the wire.
		/// </summary>
		public long league_id;

		public const int PROTOCOL_TYPE = 957;

		public GetLeagueBriefInfo() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			league_id = 0L;
		}

		public override object Clone()
		{
			GetLeagueBriefInfo _o_ = new GetLeagueBriefInfo();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.league_id = league_id;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.league_id);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.league_id);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
