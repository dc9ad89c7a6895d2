//由协议生成器自动生成，请不要修改此文件

namespace LANRAREL
{
	/// <summary>
	/// Asks for the role's arena statistics.
	/// </summary>
	public class GetArenaInfo : Protocol
	{
		public const int PROTOCOL_TYPE = 664;

		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Passes 664, equal to PROTOCOL_TYPE.
		/// </summary>
		public GetArenaInfo() : base(664)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetArenaInfo copy = new GetArenaInfo();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid then uclient_sid, as unmarshal reads them.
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
			// Negative sizes pass, otherwise up to 128 bytes.
			return size < 0 || size <= 128;
		}
	}
}
