/*
 * Packs protocol 613, whose only field is a long role id, with a size limit of 128.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamInstanceReset : Protocol
{
	public const int PROTOCOL_TYPE = 613;
	public long roleid;

	public TeamInstanceReset() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
	}
	public override object Clone()
	{
		TeamInstanceReset ret = new TeamInstanceReset();
		ret.roleid = roleid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		return size <= 128;
	}
}
}
