/*
 * Reply of type 938 with one page of LeagueBasicInfo entries, the page number asked for and the
 * total page count, plus roleid and uclient_sid. It has no retcode field, unlike
 * GetLeagueApplyList_Re, so no status code travels with it. Fixed fields come before the leagues
 * vector in both marshal and unmarshal. Clone copies the numbers and clones the vector.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueBasicInfoList_Re : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public uint page_num; //请求的分页的编号
		public uint page_total; //返回该列表的总分页
		/// <summary>
		/// Constructed empty so that unmarshal can fill it in place.
		/// </summary>
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo> leagues; //当前返回的分页结果

		public const int PROTOCOL_TYPE = 938;

		public GetLeagueBasicInfoList_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			page_num = (uint)0L;
			page_total = (uint)0L;
			leagues = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo>();
		}

		public override object Clone()
		{
			GetLeagueBasicInfoList_Re _o_ = new GetLeagueBasicInfoList_Re();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.page_num = page_num;
			_o_.page_total = page_total;
			_o_.leagues = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueBasicInfo>)leagues.Clone();
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.page_num);
			_os_.marshal(this.page_total);
			_os_.marshal((Common.Marshal)this.leagues);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.page_num);
			_os_.unmarshal(ref this.page_total);
			// page_total must be read before the list, matching the order marshal writes them.
			_os_.unmarshal((Common.Marshal)this.leagues);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 102400 (100 × 1024), a hundred times the bound of the application list
			// reply.
			return size <= 102400;
		}
	}
}
