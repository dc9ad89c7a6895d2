 namespace LANRAREL {

	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionReOpen_Re" type="1038">
	public class AuctionReOpen_Re : Protocol {
		public uint retcode;   //> request result code
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// Echoes the mail id that was sent in the request.
		/// </summary>
		public ushort mail_id;
		public AuctionDetail auction_detail;   //> auction detail

		public const int PROTOCOL_TYPE = 1038;

		public AuctionReOpen_Re()
		: base(1038) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
			auction_detail = new AuctionDetail();
		}

		/// <summary>
		/// auction_detail is cloned so the copy shares no nested state.
		/// </summary>
		public override object Clone() {
			AuctionReOpen_Re p = new AuctionReOpen_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.mail_id = this.mail_id;
			p.auction_detail = (AuctionDetail)this.auction_detail.Clone();

			return p;
		}

		/// <summary>
		/// mail_id comes before the nested detail; the order must match unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.mail_id)
				.marshal(this.auction_detail);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.mail_id)
				.unmarshal(this.auction_detail);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Allows up to 1024 inclusive.
			return size < 0 || !(size > 1024);
		}
	}
	// </protocol>
}
