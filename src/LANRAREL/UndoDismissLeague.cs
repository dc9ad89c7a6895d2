/*
 * Protocol 933 carries a roleid and uclient_sid, both value types, written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UndoDismissLeague : Protocol {
	public long roleid;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 933;

	public UndoDismissLeague() : base(PROTOCOL_TYPE) {
	    roleid = 0;
	    uclient_sid = 0;
	} // UndoDismissLeague

	public override object Clone() {
	    UndoDismissLeague copy = new UndoDismissLeague();
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    // unmarshal reads roleid then uclient_sid, so both methods must keep this order.
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // UndoDismissLeague

}
