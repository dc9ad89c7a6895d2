/*
 * Carries a single sbyte code as message type 97. marshal writes it, unmarshal reads it, and Clone
 * copies it.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class KeepAlive : Protocol
    {
        public sbyte code;
        public const int PROTOCOL_TYPE = 97;

        public KeepAlive()
            : base(PROTOCOL_TYPE)
        {
            code = 0;
        }

        public override object Clone()
        {
            KeepAlive ret = new KeepAlive();
            ret.code = this.code;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.code);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.code);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 16.
            return size < 0 || size <= 16;
        }

    }
}
