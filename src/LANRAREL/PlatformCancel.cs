/*
 * Protocol 705 holding roleid, platform_type, tid and uclient_sid. The constructor zeroes them,
 * Clone copies each value, and marshal and unmarshal use the order long, int, int, uint.
 */
namespace LANRAREL {
	using System;
	public class PlatformCancel : Protocol {
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 705;
	    public PlatformCancel() : base(705) {
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformCancel proto = new PlatformCancel();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				// platform_type and tid are both ints, so exchanging their order here or in
				// marshal would pass without error yet mix the two values.
				os.unmarshal(ref tid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
