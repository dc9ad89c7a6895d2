/*
 * Defines request type 1021, which holds a role id, a session id and an unsigned begin value, and
 * can clone, encode and decode itself and check its size against 128 bytes.
 */
namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AuctionList" type="1021">
	public class AuctionList : Protocol {
		public long roleid;
		public uint uclient_sid;
		public uint begin;

		public const int PROTOCOL_TYPE = 1021;

		/// <summary>
		/// The value passed to base is the same number as PROTOCOL_TYPE. The two are written
		/// separately and must be changed together.
		/// </summary>
		public AuctionList()
		: base(1021) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			begin = 0;
		}

		public override object Clone() {
			AuctionList p = new AuctionList();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.begin = this.begin;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.begin);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.begin);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			return size < 0 || !(size > 128);
		}
	}
	// </protocol>
}
