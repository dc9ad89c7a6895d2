namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class DismissLeague : Protocol
	{

		/// <summary>
		/// Request to dismiss a league. Both fields are written in declaration order, roleid first,
		/// and the reader must match that order exactly.
		/// </summary>
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Must equal the value passed to base below, or the type id and the code in this constant
		/// disagree.
		/// </summary>
		public const int PROTOCOL_TYPE = 908;
		public DismissLeague() : base(908)
		{
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			DismissLeague copy = new DismissLeague();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Read order must mirror marshal: roleid, then uclient_sid. Swapping them misreads the
			// stream.
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// Any negative size passes, as does anything up to 128 bytes.
			return size < 0 || size <= 128;
		}
	}
}
