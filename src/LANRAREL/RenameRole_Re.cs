/*
 * Packs a retcode, a role id, a byte string new_name and uclient_sid as protocol 148, encoded in
 * declaration order. Its size limit is 256.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class RenameRole_Re : Protocol
{
	public const int PROTOCOL_TYPE = 148;
	public int retcode;
	public long roleid; // 修改名字的角色ID
	public Octets new_name;
	public uint uclient_sid;

	public RenameRole_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		new_name = new Octets();
		uclient_sid = 0;
	}
	public override object Clone()
	{
		RenameRole_Re ret = new RenameRole_Re();
		ret.retcode = retcode;
		ret.roleid = roleid;
		// Gives the copy the result of new_name.Clone(), so it does not hold the same Octets
		// reference as the original.
		ret.new_name = (Octets)new_name.Clone();
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(new_name);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		// new_name is passed without ref, so unmarshal cannot replace the field. It works on the
		// instance the constructor created, and that instance must not be null.
		os.unmarshal(new_name);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		return size <= 256;
	}
}
}
