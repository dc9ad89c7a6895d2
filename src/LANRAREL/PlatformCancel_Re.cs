/*
 * Protocol 706 with seven value fields: retcode, roleid, platform_type, tid, pool_id, gate_sid and
 * uclient_sid. It carries no collections, so Clone is a plain copy of every field, and marshal and
 * unmarshal handle the fields in the listed order.
 */
namespace LANRAREL {
	using System;
	public class PlatformCancel_Re : Protocol {
	    /// <summary>
	    /// retcode is a signed int here, while ModifyLeagueAnnounce_Re declares it uint, so the two
	    /// go through different marshal overloads.
	    /// </summary>
	    public int retcode;
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public uint gate_sid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 706;
	    public PlatformCancel_Re() : base(706) {
				retcode = 0;
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				gate_sid = 0u;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformCancel_Re proto = new PlatformCancel_Re();
				proto.retcode = this.retcode;
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.gate_sid = this.gate_sid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(retcode);
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(gate_sid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref retcode);
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref gate_sid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// A 128 cap, the same as PlatformCancel.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
