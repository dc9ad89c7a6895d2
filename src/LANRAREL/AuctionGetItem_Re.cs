namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionGetItem_Re" type="1003">
	public class AuctionGetItem_Re : Protocol {
		public uint retcode;   //> request result code
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// One entry per returned auction.
		/// </summary>
		public RpcDataVector<AuctionDetail> auction_details;   //> auction details

		public const int PROTOCOL_TYPE = 1003;

		public AuctionGetItem_Re()
		: base(1003) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_details = new RpcDataVector<AuctionDetail>();
		}

		/// <summary>
		/// auction_details is cloned so the copy and original do not share a vector.
		/// </summary>
		public override object Clone() {
			AuctionGetItem_Re p = new AuctionGetItem_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auction_details = (RpcDataVector<AuctionDetail>)this.auction_details.Clone();

			return p;
		}

		/// <summary>
		/// The vector goes last, after the fixed-width header fields.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auction_details);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(this.auction_details);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Allows up to 102400 inclusive, since the detail list can be long.
			return size < 0 || !(size > 102400);
		}
	}
	// </protocol>
}
