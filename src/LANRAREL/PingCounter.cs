/*
 * Protocol 116 with a single float counter, set to 0 by the constructor and copied by Clone.
 * marshal and unmarshal each handle just that one value.
 */
namespace LANRAREL {
	using System;
	public class PingCounter : Protocol {
	    public float counter;
	    public const int PROTOCOL_TYPE = 116;
	    public PingCounter() : base(116) {
				counter = 0;
	    }
	    public override Object Clone() {
				PingCounter proto = new PingCounter();
				proto.counter = this.counter;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(counter);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref counter);
				return os;
	    }
	    /// <summary>
	    /// This 64 limit is the smallest among these messages.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 64;
	    }
	}
}
