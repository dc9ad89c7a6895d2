namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAllMapOwnerLeague : Protocol
	{

		//玩家id
		public long roleid;
		/// <summary>
		/// Asks which league owns each map.
		/// </summary>
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 982;
		/// <summary>
		/// Equals base(982).
		/// </summary>
		public GetAllMapOwnerLeague() : base(982)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAllMapOwnerLeague copy = new GetAllMapOwnerLeague();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid then uclient_sid, the order unmarshal reads.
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
			// Only 64 bytes, the smallest limit here, which fits two fixed fields. Negative sizes
			// pass.
			return size < 0 || size <= 64;
		}
	}
}
