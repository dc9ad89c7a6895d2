using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
	//由协议生成器自动生成，请不要修改此文件
	public class GetAllCampInfo_Re : Protocol
	{

		/// <summary>
		/// Reply to GetAllCampInfo. Here the list comes last, after the two fixed ids.
		/// </summary>
		public long roleid;
		public uint uclient_sid;
		//阵营的buff信息
		public RpcDataVector<CampBoomInfo> camp_boom_infos;
		public const int PROTOCOL_TYPE = 1108;
		public GetAllCampInfo_Re() : base(1108)
		{
			roleid = 0;
			uclient_sid = 0;
			// The vector must exist before unmarshal fills it in place.
			camp_boom_infos = new RpcDataVector<CampBoomInfo>();
		}
		//Add Protocol Clone( Need By Rpcgen, Don't delete It.)
		public override object Clone()
		{
			GetAllCampInfo_Re copy = new GetAllCampInfo_Re();

			copy.roleid = roleid;
			copy.uclient_sid = uclient_sid;
			// Cloned so the copy owns a separate list of camp entries.
			copy.camp_boom_infos = (RpcDataVector<CampBoomInfo>)camp_boom_infos.Clone();
			return copy;
		}
		//Add Protocol Marshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// roleid, uclient_sid, then camp_boom_infos. Unmarshal reads in the same order.
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(camp_boom_infos);
			return os;
		}
		//Add Protocol Unmarshal( Need By Rpcgen, Don't delete It.)
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(camp_boom_infos);
			return os;
		}
		//Add Protocol Size Policy( Need By Rpcgen, Don't delete It.)
		internal override bool SizePolicy(int size)
		{
			// 256 bytes holds the whole list, so a longer camp list would exceed the limit.
			// Negative sizes pass.
			return size < 0 || size <= 256;
		}
	}
}
