/*
 * Protocol 1044 carries roleid, uclient_sid and a bars byte, all value types, so Clone copies them
 * directly.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UnlockAuctionBar : Protocol {
	public long roleid;
	public uint uclient_sid;
	/// <summary>
	/// One byte, so bars holds 0 to 255; it is written last, after uclient_sid.
	/// </summary>
	public byte bars;
	public const int PROTOCOL_TYPE = 1044;

	public UnlockAuctionBar() : base(PROTOCOL_TYPE) {
	    roleid = 0;
	    uclient_sid = 0;
	    bars = 0;
	} // UnlockAuctionBar

	public override object Clone() {
	    UnlockAuctionBar copy = new UnlockAuctionBar();
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    copy.bars = bars;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    os.marshal(bars);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    os.unmarshal(ref bars);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 64, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 64; }
    } // UnlockAuctionBar

}
