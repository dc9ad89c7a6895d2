 namespace LANRAREL {

	using LANRAREL.Common;

	// <protocol name="AuctionOpenSelfShop" type="1025">
	public class AuctionOpenSelfShop : Protocol {
		/// <summary>
		/// Only the two identity fields are sent.
		/// </summary>
		public long roleid;
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 1025;

		public AuctionOpenSelfShop()
		: base(1025) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
		}

		/// <summary>
		/// A full copy of the value fields.
		/// </summary>
		public override object Clone() {
			AuctionOpenSelfShop p = new AuctionOpenSelfShop();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;

			return p;
		}

		/// <summary>
		/// Same order as unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Accepts a size up to 128 inclusive.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
