namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class DismissLeague_Re : Protocol
	{

		/// <summary>
		/// Reply to DismissLeague. Here retcode is unsigned, unlike the signed retcode in several
		/// other replies.
		/// </summary>
		public uint retcode;
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Kept equal to the base(909) argument, one above the request's 908.
		/// </summary>
		public const int PROTOCOL_TYPE = 909;
		public DismissLeague_Re() : base(909)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			DismissLeague_Re copy = new DismissLeague_Re();

			copy.retcode = retcode;
			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Wire order is retcode, roleid, uclient_sid. Unmarshal reads the same order, so
			// reordering either side alone breaks decoding.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// Negative sizes are accepted, otherwise at most 128 bytes.
			return size < 0 || size <= 128;
		}
	}
}
