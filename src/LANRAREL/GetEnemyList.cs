/*
 * Type 830 request holding only a role id and uclient_sid, written and read in that order.
 * GetEnemyList_Re (831) carries the answer.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetEnemyList : Protocol
	{
		public long roleid; //role id
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 830;

		public GetEnemyList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetEnemyList _o_ = new GetEnemyList();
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
			// Sizes up to 128 pass; 129 and above fail.
			return size <= 128;
		}
	}
}
