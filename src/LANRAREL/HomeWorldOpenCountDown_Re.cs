/*
 * Encodes message type 1556 with four value fields, uclient_sid, index, now and limit, which are
 * written and read in that order. Clone copies each value directly.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeWorldOpenCountDown_Re : Protocol
    {
        /// <summary>
        /// Declared long here, unlike the int and uint forms in other replies, so the long
        /// overloads of marshal and unmarshal are chosen.
        /// </summary>
        public long uclient_sid;
        /// <summary>
        /// Declared byte, so values range from 0 to 255.
        /// </summary>
        public byte index;
        public int now;
        public int limit;
        public const int PROTOCOL_TYPE = 1556;

        public HomeWorldOpenCountDown_Re()
            : base(PROTOCOL_TYPE)
        {
            uclient_sid = 0;
            index = 0;
            now = 0;
            limit = 0;
        }

        public override object Clone()
        {
            HomeWorldOpenCountDown_Re ret = new HomeWorldOpenCountDown_Re();
            ret.uclient_sid = this.uclient_sid;
            ret.index = this.index;
            ret.now = this.now;
            ret.limit = this.limit;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.uclient_sid);
            os.marshal(this.index);
            os.marshal(this.now);
            os.marshal(this.limit);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.index);
            os.unmarshal(ref this.now);
            os.unmarshal(ref this.limit);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for a negative size or a size of at most 1024; for example, 512 passes
            // and 2048 does not.
            return size < 0 || size <= 1024;
        }

    }
}
