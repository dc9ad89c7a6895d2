/*
 * Protocol 630 carries team_id, roleid, an IntVector of tids, cost and uclient_sid. tids is the
 * only reference field: Clone replaces it with its own Clone result, and unmarshal fills the
 * existing vector in place.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamNotifyResetInstanceTimes : Protocol {
	public long team_id;
	public long roleid;
	public IntVector tids;
	public int cost;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 630;

	public TeamNotifyResetInstanceTimes() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    roleid = 0;
	    tids = new IntVector();
	    cost = 0;
	    uclient_sid = 0;
	} // TeamNotifyResetInstanceTimes

	public override object Clone() {
	    TeamNotifyResetInstanceTimes copy = new TeamNotifyResetInstanceTimes();
	    copy.team_id = team_id;
	    copy.roleid = roleid;
	    copy.tids = (IntVector)tids.Clone();
	    copy.cost = cost;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    os.marshal(roleid);
	    // tids sits between roleid and cost; unmarshal reads it at the same position.
	    os.marshal(tids);
	    os.marshal(cost);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref roleid);
	    os.unmarshal(tids);
	    os.unmarshal(ref cost);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 256, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 256; }
    } // TeamNotifyResetInstanceTimes

}
