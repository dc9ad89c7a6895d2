/*
 * Protocol 1531 carrying roleid and world_id, both zero until set. marshal writes the long before
 * the int, and unmarshal reads them back in that same order.
 */
namespace LANRAREL {
	using System;
	public class NormalHouseListGet : Protocol {
	    public long roleid;
	    public int world_id;
	    public const int PROTOCOL_TYPE = 1531;
	    public NormalHouseListGet() : base(1531) {
				roleid = 0L;
				world_id = 0;
	    }
	    public override Object Clone() {
				NormalHouseListGet proto = new NormalHouseListGet();
				proto.roleid = this.roleid;
				proto.world_id = this.world_id;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(world_id);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref world_id);
				return os;
	    }
	    /// <summary>
	    /// Allows sizes up to 1024; 1025 is the first value refused.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 1024;
	    }
	}
}
