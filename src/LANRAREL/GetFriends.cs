/*
 * Type 807 request with a role id and uclient_sid, handled in that order by both marshal and
 * unmarshal. The list comes back in GetFriends_Re (808).
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetFriends : Protocol
	{
		public long roleid; //role id
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 807;

		public GetFriends() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetFriends _o_ = new GetFriends();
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
			// Accepts sizes up to 256, twice the 128 limit of the otherwise identical
			// GetEnemyList.
			return size <= 256;
		}
	}
}
