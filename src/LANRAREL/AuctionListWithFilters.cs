/*
 * Defines request type 1013, which bundles a begin value, a filter bit mask, a name substring held
 * as raw Octets, a nested AuctionFilterInfo, an AuctionSortType and a one-byte sort priority,
 * along with the role and session ids. Clone copies the value fields and clones each of the three
 * nested objects. marshal and unmarshal walk all eight fields in one fixed order.
 */
namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionListWithFilters" type="1013">
	public class AuctionListWithFilters : Protocol {
		public long roleid;
		public uint uclient_sid;
		public uint begin;
		public uint filter_mask;
		public Octets filter_namesubstr;
		public AuctionFilterInfo filter_info;
		public AuctionSortType sort_type;
		public byte sort_priority;

		public const int PROTOCOL_TYPE = 1013;

		public AuctionListWithFilters()
		: base(1013) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			begin = 0;
			filter_mask = 0;
			// The nested objects are created here because unmarshal passes them without ref and
			// decodes into these existing instances.
			filter_namesubstr = new Octets();
			filter_info = new AuctionFilterInfo();
			sort_type = new AuctionSortType();
			sort_priority = 0;
		}

		public override object Clone() {
			AuctionListWithFilters p = new AuctionListWithFilters();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.begin = this.begin;
			p.filter_mask = this.filter_mask;
			p.filter_namesubstr = (Octets)this.filter_namesubstr.Clone();
			p.filter_info = (AuctionFilterInfo)this.filter_info.Clone();
			p.sort_type = (AuctionSortType)this.sort_type.Clone();
			p.sort_priority = this.sort_priority;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.begin)
				.marshal(this.filter_mask)
				.marshal(this.filter_namesubstr)
				.marshal(this.filter_info)
				.marshal(this.sort_type)
				.marshal(this.sort_priority);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(ref this.begin)
				.unmarshal(ref this.filter_mask)
				.unmarshal(this.filter_namesubstr)
				.unmarshal(this.filter_info)
				.unmarshal(this.sort_type)
				.unmarshal(ref this.sort_priority);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The limit is 2048 bytes: 2048 gives true and 2049 gives false.
			return size < 0 || !(size > 2048);
		}
	}
	// </protocol>
}
