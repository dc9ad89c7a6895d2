/*
 * Defines reply type 1019, which holds a 16-bit result code, a role id, a session id, an auction
 * id and a 16-bit mail id. All of these are value fields, so Clone copies them directly and needs
 * no nested clones.
 */
namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AuctionClose_Re" type="1019">
	public class AuctionClose_Re : Protocol {
		public ushort retcode;
		public long roleid;
		public uint uclient_sid;
		public uint auction_id;
		public ushort mail_id;

		public const int PROTOCOL_TYPE = 1019;

		public AuctionClose_Re()
		: base(1019) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_id = 0;
			mail_id = 0;
		}

		public override object Clone() {
			AuctionClose_Re p = new AuctionClose_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auction_id = this.auction_id;
			p.mail_id = this.mail_id;

			return p;
		}

		/// <summary>
		/// The five fields are written in declaration order. unmarshal reads them back in the same
		/// order and at the same widths, so changing one type without matching it there shifts
		/// every later field.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auction_id)
				.marshal(this.mail_id);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.auction_id)
				.unmarshal(ref this.mail_id);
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
