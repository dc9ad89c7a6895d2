/*
 * Protocol 623 carries roleid, the byte fields prof and level, league_id and uclient_sid. Each is
 * a value type, so Clone copies them directly, and marshal and unmarshal use one shared order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamMemberNotify : Protocol {
	public long roleid;
	public byte prof;
	public byte level;
	public long league_id;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 623;

	public TeamMemberNotify() : base(PROTOCOL_TYPE) {
	    roleid = 0;
	    prof = 0;
	    level = 0;
	    league_id = 0;
	    uclient_sid = 0;
	} // TeamMemberNotify

	public override object Clone() {
	    TeamMemberNotify copy = new TeamMemberNotify();
	    copy.roleid = roleid;
	    copy.prof = prof;
	    copy.level = level;
	    copy.league_id = league_id;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(roleid);
	    // prof and level are bytes, so each holds 0 to 255; they are written between roleid and
	    // league_id, where unmarshal expects them.
	    os.marshal(prof);
	    os.marshal(level);
	    os.marshal(league_id);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref prof);
	    os.unmarshal(ref level);
	    os.unmarshal(ref league_id);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 1024, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 1024; }
    } // TeamMemberNotify

}
