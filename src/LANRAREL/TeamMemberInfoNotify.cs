/*
 * Protocol 622 carries a team_id, a vector of TeamMemberInfo entries and uclient_sid. Clone gives
 * the copy the vector's own Clone result instead of the same reference, and the stream methods
 * keep the order team_id, infos, uclient_sid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL {
    public class TeamMemberInfoNotify : Protocol {
	public long team_id;
	public RpcDataVector<TeamMemberInfo> infos;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 622;

	public TeamMemberInfoNotify() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    infos = new RpcDataVector<TeamMemberInfo>();
	    uclient_sid = 0;
	} // TeamMemberInfoNotify

	public override object Clone() {
	    TeamMemberInfoNotify copy = new TeamMemberInfoNotify();
	    copy.team_id = team_id;
	    copy.infos = (RpcDataVector<TeamMemberInfo>)infos.Clone();
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    os.marshal(infos);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    // infos is filled in place, in the vector the constructor allocated.
	    os.unmarshal(infos);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 10240, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 10240; }
    } // TeamMemberInfoNotify

}
