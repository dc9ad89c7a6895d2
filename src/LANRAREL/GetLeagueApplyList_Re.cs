/*
 * Reply of type 940 holding one page of LeagueApplyInfo entries, along with retcode, roleid,
 * uclient_sid, the page_num asked for and page_total. The five fixed-size fields come first and
 * the list last, in both marshal and unmarshal. Clone gives the copy a cloned list.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueApplyList_Re : Protocol
	{
		/// <summary>
		/// Unlike the other replies here, retcode is a uint, so it is written and read with the
		/// unsigned overloads.
		/// </summary>
		public uint retcode;
		public long roleid;
		public uint uclient_sid;
		public uint page_num;
		public uint page_total; //返回的总页数
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueApplyInfo> applyinfos; //当前请求的页码中的结果

		public const int PROTOCOL_TYPE = 940;

		public GetLeagueApplyList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = (uint)0L;
			roleid = 0L;
			uclient_sid = (uint)0L;
			page_num = (uint)0L;
			page_total = (uint)0L;
			applyinfos = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueApplyInfo>();
		}

		public override object Clone()
		{
			GetLeagueApplyList_Re _o_ = new GetLeagueApplyList_Re();
			_o_.retcode = retcode;
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.page_num = page_num;
			_o_.page_total = page_total;
			_o_.applyinfos = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LeagueApplyInfo>)applyinfos.Clone();
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.retcode);
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.page_num);
			_os_.marshal(this.page_total);
			_os_.marshal((Common.Marshal)this.applyinfos);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.retcode);
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.page_num);
			_os_.unmarshal(ref this.page_total);
			// Read last, into the vector the constructor created.
			_os_.unmarshal((Common.Marshal)this.applyinfos);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts at most 1024, which caps how many applications fit in one reply.
			return size <= 1024;
		}
	}
}
