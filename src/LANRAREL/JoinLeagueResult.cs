/*
 * Encodes message type 952 with roleid, uclient_sid and the byte bAgree, in that order for both
 * marshal and unmarshal. Clone copies all three values.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class JoinLeagueResult : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Declared byte rather than bool, so it can hold any value from 0 to 255.
        /// </summary>
        public byte bAgree;
        public const int PROTOCOL_TYPE = 952;

        public JoinLeagueResult()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            bAgree = 0;
        }

        public override object Clone()
        {
            JoinLeagueResult ret = new JoinLeagueResult();
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.bAgree = this.bAgree;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.bAgree);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.bAgree);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 128.
            return size < 0 || size <= 128;
        }

    }
}
