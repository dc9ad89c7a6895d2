namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAllCampInfo : Protocol
	{

		/// <summary>
		/// Asks for all camp info. It carries only the role and client session ids.
		/// </summary>
		public long roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 1107;
		/// <summary>
		/// Kept equal to the base(1107) argument.
		/// </summary>
		public GetAllCampInfo() : base(1107)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAllCampInfo copy = new GetAllCampInfo();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid then uclient_sid, the same order unmarshal reads.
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
			// Negative sizes pass, otherwise up to 256 bytes.
			return size < 0 || size <= 256;
		}
	}
}
