/*
 * Defines request type 1031, which carries the role and session ids, a 16-bit mail id and an
 * unsigned item id, item count and price. Clone copies all of these value fields directly. marshal
 * and unmarshal use the same six-field order, and that order is the wire layout.
 */
namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AuctionReOpen" type="1031">
	public class AuctionReOpen : Protocol {
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// This is 16-bit, the same width as mail_id in AuctionClose_Re and the entries of mail_ids
		/// in AnnounceNewMail.
		/// </summary>
		public ushort mail_id;
		public uint item_id;
		public uint item_count;
		public uint price;

		public const int PROTOCOL_TYPE = 1031;

		public AuctionReOpen()
		: base(1031) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
			item_id = 0;
			item_count = 0;
			price = 0;
		}

		public override object Clone() {
			AuctionReOpen p = new AuctionReOpen();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.mail_id = this.mail_id;
			p.item_id = this.item_id;
			p.item_count = this.item_count;
			p.price = this.price;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.mail_id)
				.marshal(this.item_id)
				.marshal(this.item_count)
				.marshal(this.price);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.mail_id)
				.unmarshal(ref this.item_id)
				.unmarshal(ref this.item_count)
				.unmarshal(ref this.price);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The limit is 256 bytes: 256 gives true and 257 gives false.
			return size < 0 || !(size > 256);
		}
	}
	// </protocol>
}
