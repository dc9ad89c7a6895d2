/*
 * Protocol 439 carrying two role ids, roleid and opposite_roleid, plus uclient_sid. All three
 * start at zero and are written and read in declaration order.
 */
namespace LANRAREL {
	using System;
	public class NotifyNewMessage : Protocol {
	    public long roleid;
	    public long opposite_roleid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 439;
	    public NotifyNewMessage() : base(439) {
				roleid = 0L;
				opposite_roleid = 0L;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				NotifyNewMessage proto = new NotifyNewMessage();
				proto.roleid = this.roleid;
				proto.opposite_roleid = this.opposite_roleid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(opposite_roleid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				// Both ids are longs, so reading them in the wrong order would not be caught by
				// type; it would silently swap them. The sequence must match marshal.
				os.unmarshal(ref roleid);
				os.unmarshal(ref opposite_roleid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
