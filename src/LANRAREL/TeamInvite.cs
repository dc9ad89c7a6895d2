/*
 * Packs protocol 603 with two longs, inviter_id then invitee_id, and no uclient_sid.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamInvite : Protocol
{
	public const int PROTOCOL_TYPE = 603;
	public long inviter_id;
	public long invitee_id;

	public TeamInvite() : base(PROTOCOL_TYPE)
	{
		inviter_id = 0;
		invitee_id = 0;
	}
	public override object Clone()
	{
		TeamInvite ret = new TeamInvite();
		ret.inviter_id = inviter_id;
		ret.invitee_id = invitee_id;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// The two ids have the same type, so their order alone distinguishes inviter from invitee.
		os.marshal(inviter_id);
		os.marshal(invitee_id);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref inviter_id);
		os.unmarshal(ref invitee_id);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 128 pass.
		return size <= 128;
	}
}
}
