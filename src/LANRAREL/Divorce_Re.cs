namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class Divorce_Re : Protocol
	{

		/// <summary>
		/// Divorce reply. It carries a signed retcode, while DismissLeague_Re uses uint.
		/// </summary>
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Matches base(889), one above the request's 888.
		/// </summary>
		public const int PROTOCOL_TYPE = 889;
		public Divorce_Re() : base(889)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			Divorce_Re copy = new Divorce_Re();

			copy.retcode = retcode;
			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Field order on the wire: retcode, roleid, uclient_sid. Unmarshal must keep it.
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
			// A size passes if it is negative or no more than 512.
			return size < 0 || size <= 512;
		}
	}
}
