/*
 * Defines message type 1018, which carries a role id, an auction id, a one-byte reason and a
 * session id, and can clone, encode and decode itself and check its size. On the wire the session
 * id comes last, not second as in AuctionBid.
 */
namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AuctionClose" type="1018">
	public class AuctionClose : Protocol {
		public long roleid;
		public uint auction_id;
		public byte reason;
		public uint uclient_sid;

		public const int PROTOCOL_TYPE = 1018;

		public AuctionClose()
		: base(1018) {
			// protocol variables
			roleid = 0;
			auction_id = 0;
			reason = 0;
			uclient_sid = 0;
		}

		public override object Clone() {
			AuctionClose p = new AuctionClose();

			p.roleid = this.roleid;
			p.auction_id = this.auction_id;
			p.reason = this.reason;
			p.uclient_sid = this.uclient_sid;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.auction_id)
				.marshal(this.reason)
				.marshal(this.uclient_sid);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.auction_id)
				.unmarshal(ref this.reason)
				.unmarshal(ref this.uclient_sid);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Returns true for any size up to and including 128, so a 129-byte payload gives
			// false.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
