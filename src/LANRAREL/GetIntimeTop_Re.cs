/*
 * Reply of type 853 holding one page of ranking items along with the board's tid, the caller's
 * selfrank, uclient_sid, maxsize and pageid. Unlike most messages here, the list is the first
 * field on the wire, so each fixed-size field after it is read only once the whole list is
 * consumed. Clone gives the copy a cloned items vector and copies the five numbers.
 */
#pragma warning disable 429, 162, 108
namespace LANRAREL
{
	public class GetIntimeTop_Re : Protocol
	{
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem> items;
		public int tid;
		public int selfrank;
		public uint uclient_sid;
		/// <summary>
		/// Counts entries, not pages; the page count is worked out from it on the receiving side.
		/// </summary>
		public int maxsize; //排行榜的最大个数（用于客户端确定页数等）
		public int pageid;

		public const int PROTOCOL_TYPE = 853;

		public GetIntimeTop_Re() : base(PROTOCOL_TYPE)
		{
			items = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem>();
			tid = (int)0L;
			selfrank = (int)0L;
			uclient_sid = (uint)0L;
			maxsize = (int)0L;
			pageid = (int)0L;
		}

		public override object Clone()
		{
			GetIntimeTop_Re _o_ = new GetIntimeTop_Re();
			_o_.items = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.TopItem>)items.Clone();
			_o_.tid = tid;
			_o_.selfrank = selfrank;
			_o_.uclient_sid = uclient_sid;
			_o_.maxsize = maxsize;
			_o_.pageid = pageid;
			return _o_;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream _os_)
		{
			// Moving this call would break the layout, because unmarshal expects the list before
			// tid.
			_os_.marshal((Common.Marshal)this.items);
			_os_.marshal(this.tid);
			_os_.marshal(this.selfrank);
			_os_.marshal(this.uclient_sid);
			_os_.marshal(this.maxsize);
			_os_.marshal(this.pageid);
			return _os_;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream _os_)
		{
			_os_.unmarshal((Common.Marshal)this.items);
			_os_.unmarshal(ref this.tid);
			_os_.unmarshal(ref this.selfrank);
			_os_.unmarshal(ref this.uclient_sid);
			_os_.unmarshal(ref this.maxsize);
			_os_.unmarshal(ref this.pageid);
			return _os_;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 40960 pass.
			return size <= 40960;
		}
	}
}
