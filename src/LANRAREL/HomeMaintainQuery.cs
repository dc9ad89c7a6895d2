/*
 * Wraps a single long roleid as message type 1537. marshal writes it, unmarshal reads it back, and
 * Clone copies the value.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeMaintainQuery : Protocol
    {
        public long roleid;
        public const int PROTOCOL_TYPE = 1537;

        public HomeMaintainQuery()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
        }

        public override object Clone()
        {
            HomeMaintainQuery ret = new HomeMaintainQuery();
            ret.roleid = this.roleid;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true when size is negative or at most 1024.
            return size < 0 || size <= 1024;
        }

    }
}
