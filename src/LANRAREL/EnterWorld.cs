namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class EnterWorld : Protocol
	{

		/// <summary>
		/// Request to enter the world with the chosen role through gate_id.
		/// </summary>
		public long roleid;
		public int gate_id;
		public uint uclient_sid;
		/// <summary>
		/// Equals the base(18) argument.
		/// </summary>
		public const int PROTOCOL_TYPE = 18;
		public EnterWorld() : base(18)
		{
			roleid = 0;
			gate_id = 0;
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			EnterWorld copy = new EnterWorld();

			copy.roleid = roleid;
			copy.gate_id = gate_id;
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid, gate_id, uclient_sid is the wire order. Unmarshal depends on it.
			os.marshal(roleid);
			os.marshal(gate_id);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref gate_id);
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
