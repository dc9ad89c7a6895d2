/*
 * Defines reply type 1007, which holds a 16-bit result code, a role id, a session id and a nested
 * AuctionInfo, and can clone, encode and decode itself. marshal and unmarshal must keep the same
 * field order.
 */
namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionBid_Re" type="1007">
	public class AuctionBid_Re : Protocol {
		public ushort retcode;
		public long roleid;
		public uint uclient_sid;
		public AuctionInfo info;

		public const int PROTOCOL_TYPE = 1007;

		public AuctionBid_Re()
		: base(1007) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// info has to exist before decoding, because unmarshal passes it without ref and so
			// fills this instance instead of replacing it.
			info = new AuctionInfo();
		}

		public override object Clone() {
			AuctionBid_Re p = new AuctionBid_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.info = (AuctionInfo)this.info.Clone();

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.info);
		}

		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(this.info);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The limit is 1024 bytes: 1024 gives true and 1025 gives false.
			return size < 0 || !(size > 1024);
		}
	}
	// </protocol>
}
