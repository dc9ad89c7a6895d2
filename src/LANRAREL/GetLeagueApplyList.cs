/*
 * Type 939 request for one page of league applications, carrying roleid, uclient_sid and page_num
 * in that order both ways. The page comes back in GetLeagueApplyList_Re (940).
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueApplyList : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Unsigned, so negative page numbers can't be sent; this code doesn't fix whether counting
		/// starts at 0 or 1.
		/// </summary>
		public uint page_num;

		public const int PROTOCOL_TYPE = 939;

		public GetLeagueApplyList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = (uint)0L;
			page_num = (uint)0L;
		}

		public override object Clone()
		{
			GetLeagueApplyList _o_ = new GetLeagueApplyList();
			_o_.roleid = roleid;
			_o_.uclient_sid = uclient_sid;
			_o_.page_num = page_num;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.page_num);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.page_num);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 pass.
			return size <= 128;
		}
	}
}
