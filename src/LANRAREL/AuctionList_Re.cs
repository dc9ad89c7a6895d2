/*
 * Defines reply type 1022, which carries the role and session ids, signed begin and total values
 * and a vector of 32-bit ids, and can clone, encode and decode itself.
 */
namespace LANRAREL {
	using LANRAREL.Common;

	// <protocol name="AuctionList_Re" type="1022">
	public class AuctionList_Re : Protocol {
		public long roleid;
		public uint uclient_sid;
		public int begin;
		public int total;
		public UIntVector ids;

		public const int PROTOCOL_TYPE = 1022;

		public AuctionList_Re()
		: base(1022) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			begin = 0;
			total = 0;
			// The vector is allocated here because unmarshal reads into this instance.
			ids = new UIntVector();
		}

		public override object Clone() {
			AuctionList_Re p = new AuctionList_Re();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.begin = this.begin;
			p.total = this.total;
			// The id vector is cloned, not assigned, so the copy does not hold the same UIntVector
			// reference as the original.
			p.ids = (UIntVector)this.ids.Clone();

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.begin)
				.marshal(this.total)
				.marshal(this.ids);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.begin)
				.unmarshal(ref this.total)
				.unmarshal(this.ids);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// Payloads up to and including 4096 bytes are accepted, and 4097 is rejected.
			return size < 0 || !(size > 4096);
		}
	}
	// </protocol>
}
