/*
 * Packs protocol 619: three longs, roleid, candidate_id and team_id, followed by uclient_sid. All
 * four are copied as values and encoded in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamAbdicate : Protocol
{
	public const int PROTOCOL_TYPE = 619;
	public long roleid;
	public long candidate_id;
	public long team_id;
	public uint uclient_sid;

	public TeamAbdicate() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		candidate_id = 0;
		team_id = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamAbdicate ret = new TeamAbdicate();
		ret.roleid = roleid;
		ret.candidate_id = candidate_id;
		ret.team_id = team_id;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// The three longs are adjacent and of the same type. Swapping two of them would still
		// decode without error, but with the ids exchanged.
		os.marshal(roleid);
		os.marshal(candidate_id);
		os.marshal(team_id);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		os.unmarshal(ref candidate_id);
		os.unmarshal(ref team_id);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Accepts sizes up to 128.
		return size <= 128;
	}
}
}
