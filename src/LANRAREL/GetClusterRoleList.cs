/*
 * Type 833 message pairing a role id with a list of AccountClusterInfo and uclient_sid. Its reply,
 * GetClusterRoleList_Re, is type 834 and repeats the same fields after a retcode. The order on the
 * wire is roleid, accounts, uclient_sid for both writing and reading.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetClusterRoleList : Protocol
	{
		public long roleid; //角色id
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo> accounts; //账号列表
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 833;

		public GetClusterRoleList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			accounts = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo>();
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetClusterRoleList _o_ = new GetClusterRoleList();
			_o_.roleid = roleid;
			_o_.accounts = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo>)accounts.Clone();
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			// The list sits between two fixed-size fields, so uclient_sid can only be read after
			// the whole list has been consumed.
			_os_.marshal((Common.Marshal)this.accounts);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal((Common.Marshal)this.accounts);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 409600 are accepted, a large bound for a request because it carries the
			// full account list.
			return size <= 409600;
		}
	}
}
