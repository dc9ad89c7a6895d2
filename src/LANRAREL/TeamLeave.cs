/*
 * Protocol 611 carries five value fields: roleid, dest_role_id, reason, team_id and uclient_sid,
 * each zero by default. Clone copies them directly, and marshal and unmarshal move them through
 * the OctetsStream in one shared order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamLeave : Protocol {
	public long roleid;
	public long dest_role_id;
	public int reason;
	public long team_id;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 611;

	public TeamLeave() : base(PROTOCOL_TYPE) {
	    roleid = 0;
	    dest_role_id = 0;
	    reason = 0;
	    team_id = 0;
	    uclient_sid = 0;
	} // TeamLeave

	public override object Clone() {
	    TeamLeave copy = new TeamLeave();
	    copy.roleid = roleid;
	    copy.dest_role_id = dest_role_id;
	    copy.reason = reason;
	    copy.team_id = team_id;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    // Changing this order without changing unmarshal the same way makes the reader put each
	    // value into the wrong field.
	    os.marshal(roleid);
	    os.marshal(dest_role_id);
	    os.marshal(reason);
	    os.marshal(team_id);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref dest_role_id);
	    os.unmarshal(ref reason);
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // TeamLeave

}
