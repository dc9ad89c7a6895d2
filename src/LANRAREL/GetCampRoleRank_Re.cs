/*
 * Carries a camp ranking reply of type 1116: a role id, uclient_sid, a list of CampRoleRank
 * entries and the caller's own CampMyRank. marshal and unmarshal handle the four fields in the
 * same fixed order, so a reader consumes exactly what a writer produced, field by field.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetCampRoleRank_Re : Protocol
	{
		public long roleid; //角色id
		public uint uclient_sid;
		/// <summary>
		/// Starts as an empty vector in the constructor, because unmarshal fills this existing
		/// instance in place rather than creating one.
		/// </summary>
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampRoleRank> role_ranks;
		public LANRAREL.Rpcdata.CampMyRank my_rank; //本人的排名

		public const int PROTOCOL_TYPE = 1116;

		public GetCampRoleRank_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			role_ranks = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampRoleRank>();
			my_rank = new LANRAREL.Rpcdata.CampMyRank();
		}

		public override object Clone()
		{
			GetCampRoleRank_Re _o_ = new GetCampRoleRank_Re();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.role_ranks = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.CampRoleRank>)role_ranks.Clone();
			_o_.my_rank = (LANRAREL.Rpcdata.CampMyRank)my_rank.Clone();
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			// The Common.Marshal cast picks the overload through which the vector writes itself.
			_os_.marshal((Common.Marshal)this.role_ranks);
			_os_.marshal((Common.Marshal)this.my_rank);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal((Common.Marshal)this.role_ranks);
			_os_.unmarshal((Common.Marshal)this.my_rank);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to and including 20480; 20481 fails.
			return size <= 20480;
		}
	}
}
