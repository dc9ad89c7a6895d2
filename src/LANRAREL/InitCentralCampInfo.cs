/*
 * Carries one int cluster_id as message type 1132. marshal writes it, unmarshal reads it, and
 * Clone copies it.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class InitCentralCampInfo : Protocol
    {
        public int cluster_id;
        public const int PROTOCOL_TYPE = 1132;

        public InitCentralCampInfo()
            : base(PROTOCOL_TYPE)
        {
            cluster_id = 0;
        }

        public override object Clone()
        {
            InitCentralCampInfo ret = new InitCentralCampInfo();
            ret.cluster_id = this.cluster_id;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.cluster_id);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.cluster_id);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Tied with KeepAlive for the lowest limit here: only sizes up to 16, or negative
            // ones, return true.
            return size < 0 || size <= 16;
        }

    }
}
