using LANRAREL.Common;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class ErrorInfo : Protocol
	{

		/// <summary>
		/// Error notice: a code plus the raw info bytes.
		/// </summary>
		public int errcode;
		public Octets info;
		public const int PROTOCOL_TYPE = 95;
		public ErrorInfo() : base(95)
		{
			errcode = 0;
			// info must exist before unmarshal, which fills this instance rather than replacing
			// it.
			info = new Octets();
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			ErrorInfo copy = new ErrorInfo();

			copy.errcode = errcode;
			// The Octets is cloned so the copy does not share info's buffer.
			copy.info = (Octets)info.Clone();
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(errcode);
			os.marshal(info);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// errcode is read first, then info, the same order marshal writes.
			os.unmarshal(ref errcode);
			os.unmarshal(info);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// Up to 256 bytes, which bounds how long info can be. Negative sizes also pass.
			return size < 0 || size <= 256;
		}
	}
}
