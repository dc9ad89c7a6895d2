/*
 * Message type 1053 carrying one int, left_time, which marshal writes to and unmarshal reads from
 * an OctetsStream; Clone copies the field into a fresh message.
 */
using LANRAREL.Common;
namespace LANRAREL
{
    public class GMShutDownServer : Protocol
    {
        public int left_time;
        public const int PROTOCOL_TYPE = 1053;
        public GMShutDownServer() : base(1053)
        {
            left_time = 0;
        }
        public override object Clone()
        {
            GMShutDownServer v = new GMShutDownServer();
            v.left_time = left_time;
            return v;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(left_time);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref left_time);
            return os;
        }
        /// <summary>
        /// Accepts any size up to 128; a negative size also passes, since it satisfies the second
        /// test as well.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size < 0 || size <= 128;
        }
    }
}
