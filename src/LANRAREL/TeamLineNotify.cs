/*
 * Protocol 608 carries team_id, roleid, line_id and uclient_sid. All four are value types, so
 * Clone copies them as they are, and marshal and unmarshal handle them in one fixed order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL {
    public class TeamLineNotify : Protocol {
	public long team_id;
	public long roleid;
	public int line_id;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 608;

	public TeamLineNotify() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    roleid = 0;
	    line_id = 0;
	    uclient_sid = 0;
	} // TeamLineNotify

	public override object Clone() {
	    TeamLineNotify copy = new TeamLineNotify();
	    copy.team_id = team_id;
	    copy.roleid = roleid;
	    copy.line_id = line_id;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    // Two longs, an int and a uint go out in this sequence; unmarshal must read the same
	    // sequence.
	    os.marshal(team_id);
	    os.marshal(roleid);
	    os.marshal(line_id);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref line_id);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // TeamLineNotify

}
