/*
 * Protocol 609 carries team_id, leader_id, a one-byte team_type, a vector of TeamMember entries
 * and uclient_sid. The members vector is the only reference field: Clone replaces it with the
 * vector's Clone result, and marshal and unmarshal place it between team_type and uclient_sid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL {
    public class TeamListNotify : Protocol {
	public long team_id;
	public long leader_id;
	public byte team_type;
	public RpcDataVector<TeamMember> members;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 609;

	public TeamListNotify() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    leader_id = 0;
	    team_type = 0;
	    // Starts as an empty vector rather than null, so a fresh instance has a vector for
	    // unmarshal to fill.
	    members = new RpcDataVector<TeamMember>();
	    uclient_sid = 0;
	} // TeamListNotify

	public override object Clone() {
	    TeamListNotify copy = new TeamListNotify();
	    copy.team_id = team_id;
	    copy.leader_id = leader_id;
	    copy.team_type = team_type;
	    copy.members = (RpcDataVector<TeamMember>)members.Clone();
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    os.marshal(leader_id);
	    os.marshal(team_type);
	    os.marshal(members);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref leader_id);
	    os.unmarshal(ref team_type);
	    // The vector is passed without ref and filled in place, using the instance the constructor
	    // created.
	    os.unmarshal(members);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 4096, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 4096; }
    } // TeamListNotify

}
