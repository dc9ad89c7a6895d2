/*
 * A protocol message of type 119 holding an int retcode followed by the same src_roleid,
 * dst_roleid and uclient_sid fields as WorldChatReport, with the same 128 size limit.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL
{
    public class WorldChatReport_Re : Protocol
    {
        /// <summary>
        /// Repeats the 119 given to the base constructor; the two must stay equal.
        /// </summary>
        public const int PROTOCOL_TYPE = 119;

        public int retcode;
        public long src_roleid;
        public long dst_roleid;
        public uint uclient_sid;

        public WorldChatReport_Re() : base(119) { retcode = (int)0;src_roleid = (long)0;dst_roleid = (long)0;uclient_sid = (uint)0;}
        public override System.Object Clone()
        {
            WorldChatReport_Re ret = new WorldChatReport_Re();
            ret.retcode = this.retcode;
            ret.src_roleid = this.src_roleid;
            ret.dst_roleid = this.dst_roleid;
            ret.uclient_sid = this.uclient_sid;
            return ret;
        }
        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            // retcode is written first, so this layout is WorldChatReport's shifted by one int,
            // and neither type can read the other's data with its own unmarshal.
            os.marshal(retcode);
            os.marshal(src_roleid);
            os.marshal(dst_roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(ref this.dst_roleid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }
        /// <summary>
        /// Accepts sizes of at most 128, negatives included: 100 gives true, 200 gives false.
        /// </summary>
        internal override bool SizePolicy(int size) { return size< 0 || !(size> 128); }
    }
}
