namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionOpen_Re" type="1001">
	public class AuctionOpen_Re : Protocol {
		public uint retcode;   //> request result code
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// The detail goes last, after the identity fields.
		/// </summary>
		public AuctionDetail auction_detail;   //> auction detail

		public const int PROTOCOL_TYPE = 1001;

		public AuctionOpen_Re()
		: base(1001) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_detail = new AuctionDetail();
		}

		/// <summary>
		/// auction_detail is cloned, not shared.
		/// </summary>
		public override object Clone() {
			AuctionOpen_Re p = new AuctionOpen_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auction_detail = (AuctionDetail)this.auction_detail.Clone();

			return p;
		}

		/// <summary>
		/// Same order as unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auction_detail);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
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
