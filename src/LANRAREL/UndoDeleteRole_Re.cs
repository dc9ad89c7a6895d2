/*
 * Protocol 30 carries an int result, roleid and uclient_sid. Clone copies the three values
 * directly, and marshal and unmarshal put result first.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UndoDeleteRole_Re : Protocol {
	/// <summary>
	/// A signed int, unlike the uint retcode fields in UndoDismissLeague_Re and WithdrawLeague_Re.
	/// </summary>
	public int result;
	public long roleid;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 30;

	public UndoDeleteRole_Re() : base(PROTOCOL_TYPE) {
	    result = 0;
	    roleid = 0;
	    uclient_sid = 0;
	} // UndoDeleteRole_Re

	public override object Clone() {
	    UndoDeleteRole_Re copy = new UndoDeleteRole_Re();
	    copy.result = result;
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(result);
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref result);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // UndoDeleteRole_Re

}
