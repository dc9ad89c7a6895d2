using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAllMapOwnerLeague_Re : Protocol
	{

		/// <summary>
		/// Reply carrying an entry for each owned map.
		/// </summary>
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public RpcDataVector<MapOwnerLeague> owner_infos;
		public const int PROTOCOL_TYPE = 983;
		public GetAllMapOwnerLeague_Re() : base(983)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// Pre-allocated, since unmarshal writes into this vector rather than replacing it.
			owner_infos = new RpcDataVector<MapOwnerLeague>();
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAllMapOwnerLeague_Re copy = new GetAllMapOwnerLeague_Re();

			copy.retcode = retcode;
			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			// Cloned so the copy's list is separate from this one.
			copy.owner_infos = (RpcDataVector<MapOwnerLeague>)owner_infos.Clone();
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// retcode, roleid, uclient_sid, owner_infos. The list is last, and unmarshal keeps the
			// same order.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(owner_infos);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(owner_infos);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// A size passes if it is negative or at most 1024, which bounds the owner list.
			return size < 0 || size <= 1024;
		}
	}
}
