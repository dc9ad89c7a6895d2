/*
 * Defines message type 1006, which carries a role id, a request session id and an auction id, and
 * can clone, encode and decode itself and check its size. marshal and unmarshal handle the three
 * fields in the same order, and that order is the wire layout.
 */
namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionBid" type="1006">
	public class AuctionBid : Protocol {
		public long roleid;
		public uint uclient_sid;
		public uint auction_id;

		public const int PROTOCOL_TYPE = 1006;

		public AuctionBid()
		: base(1006) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			auction_id = 0;
		}

		public override object Clone() {
			AuctionBid p = new AuctionBid();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auction_id = this.auction_id;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auction_id);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.auction_id);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Sizes up to and including 128 are accepted: 128 gives true and 129 gives false.
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
