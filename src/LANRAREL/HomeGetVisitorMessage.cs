/*
 * Carries two long identifiers, owner_id then visitor_id, for message type 1559 and moves them to
 * and from an OctetsStream in that order. Clone copies both values.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeGetVisitorMessage : Protocol
    {
        public long owner_id;
        public long visitor_id;
        public const int PROTOCOL_TYPE = 1559;

        public HomeGetVisitorMessage()
            : base(PROTOCOL_TYPE)
        {
            owner_id = 0;
            visitor_id = 0;
        }

        public override object Clone()
        {
            HomeGetVisitorMessage ret = new HomeGetVisitorMessage();
            ret.owner_id = this.owner_id;
            ret.visitor_id = this.visitor_id;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.owner_id);
            os.marshal(this.visitor_id);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.owner_id);
            os.unmarshal(ref this.visitor_id);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 409600, the same limit
            // HomeGetVisitorMessage_Re uses.
            return size < 0 || size <= 409600;
        }

    }
}
