//由协议生成器自动生成，请不要修改此文件

namespace LANRAREL
{
	/// <summary>
	/// Asks for the role's blacklist.
	/// </summary>
	public class GetBlackList : Protocol
	{
		public const int PROTOCOL_TYPE = 828;

		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Passes 828, equal to PROTOCOL_TYPE.
		/// </summary>
		public GetBlackList() : base(828)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetBlackList copy = new GetBlackList();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid then uclient_sid. Unmarshal mirrors this order.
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
			// Up to 128 bytes, and negative sizes pass.
			return size < 0 || size <= 128;
		}
	}
}
