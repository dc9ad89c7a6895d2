namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class FunctionSwitchNotify : Protocol
	{

		/// <summary>
		/// Single 64-bit mask of function switches, one bit per switch.
		/// </summary>
		public long func_mask;
		public const int PROTOCOL_TYPE = 34;
		/// <summary>
		/// Must stay equal to the base(34) argument.
		/// </summary>
		public FunctionSwitchNotify() : base(34)
		{
			func_mask = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			FunctionSwitchNotify copy = new FunctionSwitchNotify();

			copy.func_mask = func_mask;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(func_mask);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// The only field, so the message body is just this one long.
			os.unmarshal(ref func_mask);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// Negative sizes pass, otherwise up to 512 bytes.
			return size < 0 || size <= 512;
		}
	}
}
