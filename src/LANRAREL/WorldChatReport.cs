/*
 * A protocol message of type 118 carrying src_roleid, dst_roleid and uclient_sid in that order,
 * with SizePolicy accepting sizes up to 128.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL
{
    public class WorldChatReport : Protocol
    {
        /// <summary>
        /// Repeats the 118 given to the base constructor; keep the two equal.
        /// </summary>
        public const int PROTOCOL_TYPE = 118;

        public long src_roleid;
        public long dst_roleid;
        public uint uclient_sid;

        public WorldChatReport() : base(118) { src_roleid = (long)0;dst_roleid = (long)0;uclient_sid = (uint)0;}
        public override System.Object Clone()
        {
            WorldChatReport ret = new WorldChatReport();
            ret.src_roleid = this.src_roleid;
            ret.dst_roleid = this.dst_roleid;
            ret.uclient_sid = this.uclient_sid;
            return ret;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            // Both role ids come before uclient_sid, and unmarshal reads them back in the same
            // sequence.
            os.marshal(src_roleid);
            os.marshal(dst_roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(ref this.dst_roleid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }
        /// <summary>
        /// True for any size of 128 or less, negatives included, false otherwise: 128 passes, 129
        /// does not.
        /// </summary>
        internal override bool SizePolicy(int size) { return size< 0 || !(size> 128); }
    }
}
