/*
 * Defines request type 1004, which carries a role id, a session id and a 64-bit auction id. Clone
 * copies it field by field, and it is encoded in that same order.
 */
namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionGet" type="1004">
	public class AuctionGet : Protocol {
		public long roleid;
		public uint uclient_sid;
		public long auctionid;

		public const int PROTOCOL_TYPE = 1004;

		/// <summary>
		/// The number passed to base must equal PROTOCOL_TYPE. The two are written separately, so
		/// change both together.
		/// </summary>
		public AuctionGet()
		: base(1004) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			auctionid = 0;
		}

		public override object Clone() {
			AuctionGet p = new AuctionGet();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auctionid = this.auctionid;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auctionid);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.auctionid);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The limit is 1024 here, not 128: 1024 gives true and 1025 gives false.
			return size < 0 || !(size > 1024);
		}
	}
	// </protocol>
}
