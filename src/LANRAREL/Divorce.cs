namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class Divorce : Protocol
	{

		/// <summary>
		/// Divorce request. The meaning of flag's values is not set here; it is sent as a plain
		/// int.
		/// </summary>
		public long roleid;
		public int flag;
		public uint uclient_sid;
		/// <summary>
		/// Same value as base(888). Change both together.
		/// </summary>
		public const int PROTOCOL_TYPE = 888;
		public Divorce() : base(888)
		{
			roleid = 0;
			flag = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			Divorce copy = new Divorce();

			copy.roleid = roleid;
			copy.flag = flag;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// The order roleid, flag, uclient_sid is the wire layout that unmarshal reads back.
			os.marshal(roleid);
			os.marshal(flag);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref flag);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// The limit is 512 bytes, and any negative size also passes.
			return size < 0 || size <= 512;
		}
	}
}
