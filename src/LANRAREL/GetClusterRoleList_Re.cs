/*
 * Reply of type 834 to GetClusterRoleList: retcode first, then the same roleid, accounts and
 * uclient_sid sequence as the request. Clone, marshal and unmarshal all handle the four fields in
 * one order. The accounts vector is the only member copied through Clone.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetClusterRoleList_Re : Protocol
	{
		public int retcode;
		public long roleid; //角色id
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo> accounts; //账号列表
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 834;

		public GetClusterRoleList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (int)0L;
			roleid = 0L;
			accounts = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo>();
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetClusterRoleList_Re _o_ = new GetClusterRoleList_Re();
			_o_.retcode = retcode;
			_o_.roleid = roleid;
			_o_.accounts = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AccountClusterInfo>)accounts.Clone();
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			// retcode leads the wire layout. A field added anywhere other than the matching place
			// in both marshal and unmarshal would shift every later read.
			_os_.marshal(this.retcode);
			_os_.marshal(this.roleid);
			_os_.marshal((Common.Marshal)this.accounts);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal((Common.Marshal)this.accounts);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// The bound is 1048576 (1024 × 1024), more than twice the request's 409600.
			return size <= 1048576;
		}
	}
}
