/*
 * Protocol 610 carries a team_id, one TeamMember and uclient_sid. Clone gives the copy the
 * member's own Clone result, and marshal and unmarshal handle the three fields in the same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL {
    public class TeamJoinMember : Protocol {
	public long team_id;
	public TeamMember member;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 610;

	public TeamJoinMember() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    member = new TeamMember();
	    uclient_sid = 0;
	} // TeamJoinMember

	public override object Clone() {
	    TeamJoinMember copy = new TeamJoinMember();
	    copy.team_id = team_id;
	    copy.member = (TeamMember)member.Clone();
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    // unmarshal reads team_id, member and uclient_sid in this same order, so the two lists
	    // must change together.
	    os.marshal(member);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    // member is read in place into the object the constructor allocated.
	    os.unmarshal(member);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 512, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 512; }
    } // TeamJoinMember

}
