/*
 * Type 852 request for one page of a ranking, carrying roleid, tid, pageid and uclient_sid,
 * handled in that order. GetIntimeTop_Re (853) also carries tid and pageid.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetIntimeTop : Protocol
	{
		public long roleid;
		/// <summary>
		/// Passed through unchanged; nothing here checks its value.
		/// </summary>
		public int tid;
		public int pageid; //表示第多少页的排行榜
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 852;

		public GetIntimeTop() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			tid = (int)0L;
			pageid = (int)0L;
			uclient_sid = (uint)0L;
		}

		public override object Clone()
		{
			GetIntimeTop _o_ = new GetIntimeTop();
			_o_.roleid = roleid;
			_o_.tid = tid;
			_o_.pageid = pageid;
			_o_.uclient_sid = uclient_sid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.marshal(this.roleid);
			_os_.marshal(this.tid);
			_os_.marshal(this.pageid);
			_os_.marshal(this.uclient_sid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal(ref this.roleid);
			_os_.unmarshal(ref this.tid);
			_os_.unmarshal(ref this.pageid);
			_os_.unmarshal(ref this.uclient_sid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
