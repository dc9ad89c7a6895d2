/*
 * Protocol 612 carries six value fields: retcode, team_id, leaver_id, new_leader_id, reason and
 * uclient_sid, each zero by default. Clone copies them directly, and marshal and unmarshal share
 * one field order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamLeave_Re : Protocol {
	public int retcode;
	public long team_id;
	public long leaver_id;
	public long new_leader_id;
	public int reason;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 612;

	public TeamLeave_Re() : base(PROTOCOL_TYPE) {
	    retcode = 0;
	    team_id = 0;
	    leaver_id = 0;
	    new_leader_id = 0;
	    reason = 0;
	    uclient_sid = 0;
	} // TeamLeave_Re

	public override object Clone() {
	    TeamLeave_Re copy = new TeamLeave_Re();
	    copy.retcode = retcode;
	    copy.team_id = team_id;
	    copy.leaver_id = leaver_id;
	    copy.new_leader_id = new_leader_id;
	    copy.reason = reason;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    // retcode goes first and uclient_sid last; unmarshal reads in exactly this order, so both
	    // methods must list the fields alike.
	    os.marshal(retcode);
	    os.marshal(team_id);
	    os.marshal(leaver_id);
	    os.marshal(new_leader_id);
	    os.marshal(reason);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref retcode);
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref leaver_id);
	    os.unmarshal(ref new_leader_id);
	    os.unmarshal(ref reason);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 128, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 128; }
    } // TeamLeave_Re

}
