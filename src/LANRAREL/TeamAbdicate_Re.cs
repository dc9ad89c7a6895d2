/*
 * Packs protocol 620: a retcode, a team id, two leader ids and uclient_sid. All five are plain
 * values, copied directly and encoded in declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamAbdicate_Re : Protocol
{
	public const int PROTOCOL_TYPE = 620;
	public int retcode;
	public long team_id;
	public long old_leader_id;
	public long new_leader_id;
	public uint uclient_sid;

	public TeamAbdicate_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		team_id = 0;
		old_leader_id = 0;
		new_leader_id = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamAbdicate_Re ret = new TeamAbdicate_Re();
		ret.retcode = retcode;
		ret.team_id = team_id;
		ret.old_leader_id = old_leader_id;
		ret.new_leader_id = new_leader_id;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// retcode is written first, then team_id, old_leader_id and new_leader_id, then
		// uclient_sid.
		os.marshal(retcode);
		os.marshal(team_id);
		os.marshal(old_leader_id);
		os.marshal(new_leader_id);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref team_id);
		// old_leader_id is read before new_leader_id. Both are longs, so reversing the two lines
		// would silently exchange them.
		os.unmarshal(ref old_leader_id);
		os.unmarshal(ref new_leader_id);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 128 pass.
		return size <= 128;
	}
}
}
