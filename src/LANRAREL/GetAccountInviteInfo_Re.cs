using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAccountInviteInfo_Re : Protocol
	{

		//查询者的角色id（请求协议里）
		public long roleid;
		//老玩家信息
		public RpcDataVector<HestiaAccountInviteInfo> invites;
		/// <summary>
		/// Reply for GetAccountInviteInfo. It follows the invites list on the wire.
		/// </summary>
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 1707;
		public GetAccountInviteInfo_Re() : base(1707)
		{
			roleid = 0;
			// The vector is created here because unmarshal fills the existing one rather than
			// assigning a new one.
			invites = new RpcDataVector<HestiaAccountInviteInfo>();
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAccountInviteInfo_Re copy = new GetAccountInviteInfo_Re();

			copy.roleid = roleid;
			// The vector is cloned so the copy holds its own list.
			copy.invites = (RpcDataVector<HestiaAccountInviteInfo>)invites.Clone();
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Order roleid, invites, uclient_sid. uclient_sid comes after the variable-length
			// list, so it is only reached once the list is fully read.
			os.marshal(roleid);
			os.marshal(invites);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(invites);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// 20480 bytes, far above the other types, to leave room for a list of invites.
			// Negative sizes pass.
			return size < 0 || size <= 20480;
		}
	}
}
