/*
 * Defines reply type 1026, which holds a result code, the role and session ids, a vector of
 * AuctionDetail records, a vector of Mail records and a one-byte unlocked flag. Both vectors are
 * allocated in the constructor, cloned in Clone and decoded in place by unmarshal. On the wire the
 * flag byte comes last, after both variable-length vectors.
 */
namespace LANRAREL {
	using LANRAREL.Common;
	using LANRAREL.Rpcdata;

	// <protocol name="AuctionOpenSelfShop_Re" type="1026">
	public class AuctionOpenSelfShop_Re : Protocol {
		public uint retcode;   //> request result code
		public long roleid;
		public uint uclient_sid;
		public RpcDataVector<AuctionDetail> auction_details;
		public RpcDataVector<Mail> auction_mails;
		public byte auction_bar_unlocked;

		public const int PROTOCOL_TYPE = 1026;

		public AuctionOpenSelfShop_Re()
		: base(1026) {
			// protocol variables
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_details = new RpcDataVector<AuctionDetail>();
			auction_mails = new RpcDataVector<Mail>();
			auction_bar_unlocked = 0;
		}

		public override object Clone() {
			AuctionOpenSelfShop_Re p = new AuctionOpenSelfShop_Re();

			p.retcode = this.retcode;
			p.roleid = this.roleid;
			p.uclient_sid = this.uclient_sid;
			p.auction_details = (RpcDataVector<AuctionDetail>)this.auction_details.Clone();
			p.auction_mails = (RpcDataVector<Mail>)this.auction_mails.Clone();
			p.auction_bar_unlocked = this.auction_bar_unlocked;

			return p;
		}

		public override OctetsStream marshal(OctetsStream os) {
			return os
				.marshal(this.retcode)
				.marshal(this.roleid)
				.marshal(this.uclient_sid)
				.marshal(this.auction_details)
				.marshal(this.auction_mails)
				.marshal(this.auction_bar_unlocked);
		}

		/// <summary>
		/// This reads in the same order that marshal writes, so the flag can only be reached after
		/// both vectors have been fully decoded.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os) {
			return os
				.unmarshal(ref this.retcode)
				.unmarshal(ref this.roleid)
				.unmarshal(ref this.uclient_sid)
				.unmarshal(this.auction_details)
				.unmarshal(this.auction_mails)
				.unmarshal(ref this.auction_bar_unlocked);
		}

		// User code begin here
		/// <summary>
		/// Defends against DoS attacking or out-of-memory condition.
		/// </summary>
		internal override bool SizePolicy(int size) {
			// The limit is 102400 bytes, the same as the other replies here that carry
			// AuctionDetail data: 102400 gives true and 102401 gives false.
			return size < 0 || !(size > 102400);
		}
	}
	// </protocol>
}
