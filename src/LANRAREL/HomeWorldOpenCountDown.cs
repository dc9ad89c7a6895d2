/*
 * Wraps one long roleid as message type 1555 and moves it to and from an OctetsStream. Clone
 * copies that single value.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeWorldOpenCountDown : Protocol
    {
        public long roleid;
        public const int PROTOCOL_TYPE = 1555;

        public HomeWorldOpenCountDown()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
        }

        public override object Clone()
        {
            HomeWorldOpenCountDown ret = new HomeWorldOpenCountDown();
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
            // Returns true for negative sizes and for sizes up to 1024.
            return size < 0 || size <= 1024;
        }

    }
}
