namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionGetItem" type="1002">
	public class AuctionGetItem : Protocol {
		public long roleid;   //< current role id
		public uint uclient_sid;   //< unique request session id
		/// <summary>
		/// A vector of longs; its element count is not bounded here, only the total size is.
		/// </summary>
		public LongVector ids;   //> auction ids

		public const int PROTOCOL_TYPE = 1002;

		public AuctionGetItem()
		: base(1002) {
			// protocol variables
			roleid = 0;
			uclient_sid = 0;
			ids = new LongVector();
		}

		/// <summary>
		/// ids is cloned so the copy does not alias the original vector.
		/// </summary>
		public override object Clone() {
			AuctionGetItem p = new AuctionGetItem();

			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.ids = (LongVector)this.ids.Clone();

			return p;
		}

		/// <summary>
		/// Same order as unmarshal.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.ids);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(this.ids);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The 1024 cap limits how many ids fit in one request.
			return size < 0 || !(size > 1024);
		}
	}
	// </protocol>
}
