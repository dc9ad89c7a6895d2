namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionNotify" type="1039">
	public class AuctionNotify : Protocol {
		/// <summary>
		/// Only identity fields; the message carries no auction data.
		/// </summary>
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id

		public const int PROTOCOL_TYPE = 1039;

		public AuctionNotify()
		: base(1039) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
		}

		/// <summary>
		/// A full copy of the two value fields.
		/// </summary>
		public override object Clone() {
			AuctionNotify p = new AuctionNotify();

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
