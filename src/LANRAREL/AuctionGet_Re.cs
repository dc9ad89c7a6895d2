namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionGet_Re" type="1005">
	public class AuctionGet_Re : Protocol {
		public uint retcode;   //> request result code
		/// <summary>
		/// The nested detail sits second, between retcode and roleid.
		/// </summary>
		public AuctionDetail auction_detail;
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id

		public const int PROTOCOL_TYPE = 1005;

		public AuctionGet_Re()
		: base(1005) {
			// protocol variables
			retcode = 0;
			auction_detail = new AuctionDetail();
			roleid = 0;
			uclient_sid = 0;
		}

		/// <summary>
		/// auction_detail is cloned so the copy shares no nested state.
		/// </summary>
		public override object Clone() {
			AuctionGet_Re p = new AuctionGet_Re();

			p.retcode = this.retcode;
			p.auction_detail = (AuctionDetail)this.auction_detail.Clone();
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;

			return p;
		}

		/// <summary>
		/// The nested detail is written before roleid; unmarshal must read in the same order.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.auction_detail)
				.marshal(this.roleid)
				.marshal(this.uclient_sid);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(this.auction_detail)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Allows up to 102400 inclusive for the variable-size detail.
			return size < 0 || !(size > 102400);
		}
	}
	// </protocol>
}
