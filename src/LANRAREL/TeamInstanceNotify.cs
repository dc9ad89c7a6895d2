/*
 * Packs protocol 660: a long team_id, int line_id, uint instance_id, int templ_id, uint task_id
 * and uclient_sid. Signed and unsigned ints alternate, so each field uses the overload for its own
 * type, and the read order must match the write order field by field.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamInstanceNotify : Protocol
{
	public const int PROTOCOL_TYPE = 660;
	public long team_id;
	public int line_id;
	public uint instance_id;
	public int templ_id;
	public uint task_id;
	public uint uclient_sid;

	public TeamInstanceNotify() : base(PROTOCOL_TYPE)
	{
		team_id = 0;
		line_id = 0;
		instance_id = 0;
		templ_id = 0;
		task_id = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamInstanceNotify ret = new TeamInstanceNotify();
		ret.team_id = team_id;
		ret.line_id = line_id;
		ret.instance_id = instance_id;
		ret.templ_id = templ_id;
		ret.task_id = task_id;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(team_id);
		// line_id and templ_id are int, while instance_id and task_id are uint. Changing any
		// field's type picks a different overload.
		os.marshal(line_id);
		os.marshal(instance_id);
		os.marshal(templ_id);
		os.marshal(task_id);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref team_id);
		os.unmarshal(ref line_id);
		os.unmarshal(ref instance_id);
		os.unmarshal(ref templ_id);
		os.unmarshal(ref task_id);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Allows sizes up to 1024.
		return size <= 1024;
	}
}
}
