/*
 * Type 937 request for one page of league summaries, carrying roleid, uclient_sid and page_num in
 * that order on the wire. GetLeagueBasicInfoList_Re (938) returns the page.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetLeagueBasicInfoList : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// Matches page_num in the reply, which also reports page_total.
		/// </summary>
		public uint page_num;

		public const int PROTOCOL_TYPE = 937;

		public GetLeagueBasicInfoList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L; //角色id
			uclient_sid = (uint)0L;
			page_num = (uint)0L;
		}

		public override object Clone()
		{
			GetLeagueBasicInfoList _o_ = new GetLeagueBasicInfoList();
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
