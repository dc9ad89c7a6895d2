namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionOpen" type="1000">
	public class AuctionOpen : Protocol {
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// The same AuctionInfo type that AuctionBid_Re returns.
		/// </summary>
		public AuctionInfo info;   //> auction info

		public const int PROTOCOL_TYPE = 1000;

		public AuctionOpen()
		: base(1000) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			info = new AuctionInfo();
		}

		/// <summary>
		/// info is cloned so the copy does not share it.
		/// </summary>
		public override object Clone() {
			AuctionOpen p = new AuctionOpen();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.info = (AuctionInfo)this.info.Clone();

			return p;
		}

		/// <summary>
		/// Same order as unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.info);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(this.info);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Allows up to 512 inclusive for the nested info.
			return size < 0 || !(size > 512);
		}
	}
	// </protocol>
}
