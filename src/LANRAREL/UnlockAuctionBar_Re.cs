/*
 * Protocol 1046 carries a uint retcode, roleid, uclient_sid and an auction_bar_unlocked byte. All
 * are value types, so Clone copies them directly, and marshal and unmarshal keep the same order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UnlockAuctionBar_Re : Protocol {
	public uint retcode;
	public long roleid;
	public uint uclient_sid;
	/// <summary>
	/// One byte, so it holds 0 to 255; it is the last field on the stream.
	/// </summary>
	public byte auction_bar_unlocked;
	public const int PROTOCOL_TYPE = 1046;

	public UnlockAuctionBar_Re() : base(PROTOCOL_TYPE) {
	    retcode = 0;
	    roleid = 0;
	    uclient_sid = 0;
	    auction_bar_unlocked = 0;
	} // UnlockAuctionBar_Re

	public override object Clone() {
	    UnlockAuctionBar_Re copy = new UnlockAuctionBar_Re();
	    copy.retcode = retcode;
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    copy.auction_bar_unlocked = auction_bar_unlocked;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(retcode);
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    os.marshal(auction_bar_unlocked);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref retcode);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    os.unmarshal(ref auction_bar_unlocked);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 64, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 64; }
    } // UnlockAuctionBar_Re

}
