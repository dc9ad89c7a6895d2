/*
 * Protocol 707 with roleid, platform_type and uclient_sid, zeroed by the constructor and copied
 * one by one in Clone. marshal and unmarshal share the order long, int, uint.
 */
namespace LANRAREL {
	using System;
	public class PlatformRegisterInfo : Protocol {
	    public long roleid;
	    public int platform_type;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 707;
	    public PlatformRegisterInfo() : base(707) {
				roleid = 0L;
				platform_type = 0;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformRegisterInfo proto = new PlatformRegisterInfo();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Sizes of 128 or less are accepted; the check is inclusive, so exactly 128 returns true.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
