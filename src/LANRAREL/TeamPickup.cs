/*
 * Protocol 624 carries team_id, roleid, item_tid, count and uclient_sid. All are value types, so
 * Clone copies them directly, and marshal and unmarshal keep one order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamPickup : Protocol {
	public long team_id;
	public long roleid;
	public int item_tid;
	/// <summary>
	/// Unsigned, so count ranges from 0 to 4294967295 and cannot be negative.
	/// </summary>
	public uint count;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 624;

	public TeamPickup() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    roleid = 0;
	    item_tid = 0;
	    count = 0;
	    uclient_sid = 0;
	} // TeamPickup

	public override object Clone() {
	    TeamPickup copy = new TeamPickup();
	    copy.team_id = team_id;
	    copy.roleid = roleid;
	    copy.item_tid = item_tid;
	    copy.count = count;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    os.marshal(roleid);
	    os.marshal(item_tid);
	    os.marshal(count);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref item_tid);
	    os.unmarshal(ref count);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 1024, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 1024; }
    } // TeamPickup

}
