/*
 * Protocol 712 with two role ids, roleid and rejector_id, followed by platform_type, tid, pool_id,
 * wait_team_id, gate_sid and uclient_sid. It has only value fields, so Clone is a plain copy.
 * marshal and unmarshal process the eight fields in the same order.
 */
namespace LANRAREL {
	using System;
	public class PlatformTeamInviteRejectNotify : Protocol {
	    public long roleid;
	    public long rejector_id;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long wait_team_id;
	    public uint gate_sid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 712;
	    public PlatformTeamInviteRejectNotify() : base(712) {
				roleid = 0L;
				rejector_id = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				wait_team_id = 0L;
				gate_sid = 0u;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformTeamInviteRejectNotify proto = new PlatformTeamInviteRejectNotify();
				proto.roleid = this.roleid;
				proto.rejector_id = this.rejector_id;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.wait_team_id = this.wait_team_id;
				proto.gate_sid = this.gate_sid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(rejector_id);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(wait_team_id);
				os.marshal(gate_sid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				// roleid and rejector_id are both longs read back to back; their order must match
				// marshal or the two ids swap unnoticed.
				os.unmarshal(ref rejector_id);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref wait_team_id);
				// gate_sid precedes uclient_sid and both are uint, so the same care over order
				// applies to this pair.
				os.unmarshal(ref gate_sid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 256;
	    }
	}
}
