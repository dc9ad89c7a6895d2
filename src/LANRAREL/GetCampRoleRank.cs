namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetCampRoleRank : Protocol
	{

		//请求玩家id
		public long roleid;
		/// <summary>
		/// Request for the camp role rank. It carries only the requester's ids.
		/// </summary>
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 1115;
		/// <summary>
		/// Equals base(1115).
		/// </summary>
		public GetCampRoleRank() : base(1115)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetCampRoleRank copy = new GetCampRoleRank();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid then uclient_sid, the order unmarshal expects.
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// A 64-byte limit fits two fixed fields. Negative sizes pass.
			return size < 0 || size <= 64;
		}
	}
}
