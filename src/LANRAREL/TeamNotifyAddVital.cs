/*
 * Protocol 629 carries team_id, roleid, a flag byte, vital and cost as ints, and uclient_sid. All
 * six are value types that start at zero; Clone copies them directly, and marshal and unmarshal
 * keep the same order.
 */
using LANRAREL.Common;

namespace LANRAREL {
    public class TeamNotifyAddVital : Protocol {
	public long team_id;
	public long roleid;
	public byte flag;
	public int vital;
	public int cost;
	public uint uclient_sid;
	public const int PROTOCOL_TYPE = 629;

	public TeamNotifyAddVital() : base(PROTOCOL_TYPE) {
	    team_id = 0;
	    roleid = 0;
	    flag = 0;
	    vital = 0;
	    cost = 0;
	    uclient_sid = 0;
	} // TeamNotifyAddVital

	public override object Clone() {
	    TeamNotifyAddVital copy = new TeamNotifyAddVital();
	    copy.team_id = team_id;
	    copy.roleid = roleid;
	    copy.flag = flag;
	    copy.vital = vital;
	    copy.cost = cost;
	    copy.uclient_sid = uclient_sid;
	    return copy;
	} // Clone

	public override OctetsStream marshal(OctetsStream os) {
	    os.marshal(team_id);
	    os.marshal(roleid);
	    // flag is a single byte written between roleid and vital; unmarshal expects it in that
	    // spot.
	    os.marshal(flag);
	    os.marshal(vital);
	    os.marshal(cost);
	    os.marshal(uclient_sid);
	    return os;
	} // marshal

	public override OctetsStream unmarshal(OctetsStream os) {
	    os.unmarshal(ref team_id);
	    os.unmarshal(ref roleid);
	    os.unmarshal(ref flag);
	    os.unmarshal(ref vital);
	    os.unmarshal(ref cost);
	    os.unmarshal(ref uclient_sid);
	    return os;
	} // unmarshal

	/// <summary>
	/// Accepts any size up to 256, negative values included.
	/// </summary>
	internal override bool SizePolicy(int size) { return size < -1 || size <= 256; }
    } // TeamNotifyAddVital

}
