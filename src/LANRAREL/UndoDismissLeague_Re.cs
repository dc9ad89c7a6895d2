/*
 * Protocol 934 carries a uint retcode, roleid and uclient_sid. Clone copies the three values
 * directly, and marshal and unmarshal put retcode first.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class UndoDismissLeague_Re : Protocol {
	/// <summary>
	/// Unsigned, so a retcode here ranges from 0 upward and cannot carry negative codes.
	/// </summary>
	public uint retcode;
	public long roleid;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 934;

	public UndoDismissLeague_Re() : base(PROTOCOL_TYPE) {
	    retcode = 0;
	    roleid = 0;
	    uclient_sid = 0;
	} // UndoDismissLeague_Re

	public override object Clone() {
	    UndoDismissLeague_Re copy = new UndoDismissLeague_Re();
	    copy.retcode = retcode;
	    copy.roleid = roleid;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(retcode);
	    os.marshal(roleid);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref retcode);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // UndoDismissLeague_Re

}
