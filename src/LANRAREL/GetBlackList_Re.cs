//由协议生成器自动生成，请不要修改此文件

using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	public class GetBlackList_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 829;

		public int retcode;
		/// <summary>
		/// The blacklist entries. The vector is allocated in the constructor because unmarshal
		/// fills it in place.
		/// </summary>
		public RpcDataVector<BlackInfo> value;
		public uint uclient_sid;
		public GetBlackList_Re() : base(829)
		{
			retcode = 0;
			value = new RpcDataVector<BlackInfo>();
			uclient_sid = 0;
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetBlackList_Re copy = new GetBlackList_Re();

			copy.retcode = retcode;
			// Cloned so the copy owns its own list.
			copy.value = (RpcDataVector<BlackInfo>)value.Clone();
			copy.uclient_sid = uclient_sid;
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// retcode, value, uclient_sid. uclient_sid is read only after the whole list.
			os.marshal(retcode);
			os.marshal(value);
			os.marshal(uclient_sid);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(value);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// 16384 bytes leaves room for a long blacklist. Negative sizes pass.
			return size < 0 || size <= 16384;
		}
	}
}
