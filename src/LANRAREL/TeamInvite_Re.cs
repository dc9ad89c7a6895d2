/*
 * Packs protocol 604: retcode, invitee_id and uclient_sid. It has no inviter_id.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamInvite_Re : Protocol
{
	public const int PROTOCOL_TYPE = 604;
	public int retcode;
	public long invitee_id;
	public uint uclient_sid;

	public TeamInvite_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		invitee_id = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamInvite_Re ret = new TeamInvite_Re();
		ret.retcode = retcode;
		ret.invitee_id = invitee_id;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// retcode is written first, followed by invitee_id and then uclient_sid. unmarshal reads
		// them in the same sequence.
		os.marshal(retcode);
		os.marshal(invitee_id);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref invitee_id);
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
