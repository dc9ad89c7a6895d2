/*
 * Protocol 710 with retcode, roleid, platform_type, tid, pool_id, wait_team_id and uclient_sid.
 * Unlike PlatformTeamInvite it carries no member_list or timeout, so Clone is a plain field copy.
 * marshal and unmarshal handle only fixed-type values, in one order.
 */
namespace LANRAREL {
	using System;
	public class PlatformTeamInvite_Re : Protocol {
	    /// <summary>
	    /// retcode is a signed int, as in PlatformCancel_Re and PlatformRegister_Re, and is the
	    /// first field on the stream.
	    /// </summary>
	    public int retcode;
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long wait_team_id;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 710;
	    public PlatformTeamInvite_Re() : base(710) {
				retcode = 0;
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				wait_team_id = 0L;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformTeamInvite_Re proto = new PlatformTeamInvite_Re();
				proto.retcode = this.retcode;
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.wait_team_id = this.wait_team_id;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(retcode);
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(wait_team_id);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref retcode);
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref wait_team_id);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Allows up to 256, where PlatformTeamInvite allows 2048.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 256;
	    }
	}
}
