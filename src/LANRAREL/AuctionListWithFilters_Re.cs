 namespace LANRAREL {

	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionListWithFilters_Re" type="1014">
	public class AuctionListWithFilters_Re : Protocol {
		public uint retcode;   //> request result code
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// Echoes the begin index that was requested.
		/// </summary>
		public uint begin;   //< request begin index
		/// <summary>
		/// uint here, while AuctionList_Re sends total as int.
		/// </summary>
		public uint total;
		public RpcDataVector<AuctionDetail> auction_details;   //> auction details

		public const int PROTOCOL_TYPE = 1014;

		public AuctionListWithFilters_Re()
		: base(1014) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			begin = 0;
			total = 0;
			auction_details = new RpcDataVector<AuctionDetail>();
		}

		/// <summary>
		/// auction_details is cloned so the vector is not shared.
		/// </summary>
		public override object Clone() {
			AuctionListWithFilters_Re p = new AuctionListWithFilters_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.begin = this.begin;
			p.total = this.total;
			p.auction_details = (RpcDataVector<AuctionDetail>)this.auction_details.Clone();

			return p;
		}

		/// <summary>
		/// The fixed header comes first and the detail vector last; the order must match unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.begin)
				.marshal(this.total)
				.marshal(this.auction_details);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.begin)
				.unmarshal(ref this.total)
				.unmarshal(this.auction_details);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Allows up to 102400 inclusive for the detail list.
			return size < 0 || !(size > 102400);
		}
	}
	// </protocol>
}
