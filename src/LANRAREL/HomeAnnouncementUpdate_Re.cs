/*
 * Encodes and decodes message type 1534, which has only two value fields, uclient_sid and retcode.
 * marshal writes uclient_sid before retcode, and unmarshal must read them in that order. Clone
 * copies both by value.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class HomeAnnouncementUpdate_Re : Protocol
    {
        public int uclient_sid;
        /// <summary>
        /// Declared sbyte, so it holds -128 to 127, and the sbyte overloads of marshal and
        /// unmarshal are chosen for it.
        /// </summary>
        public sbyte retcode;
        public const int PROTOCOL_TYPE = 1534;

        public HomeAnnouncementUpdate_Re()
            : base(PROTOCOL_TYPE)
        {
            uclient_sid = 0;
            retcode = 0;
        }

        public override object Clone()
        {
            HomeAnnouncementUpdate_Re ret = new HomeAnnouncementUpdate_Re();
            ret.uclient_sid = this.uclient_sid;
            ret.retcode = this.retcode;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.uclient_sid);
            os.marshal(this.retcode);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.retcode);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Uses the same bound as the other announcement messages: true below zero or up to
            // 1024.
            return size < 0 || size <= 1024;
        }

    }
}
