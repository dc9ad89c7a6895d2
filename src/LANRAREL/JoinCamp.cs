/*
 * Encodes message type 1103 from three value fields, roleid, uclient_sid and camp_id, in that
 * order both ways. Clone copies each value.
 */
using LANRAREL;
using LANRAREL.Common;

namespace LANRAREL
{
    public class JoinCamp : Protocol
    {
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Declared byte, so camp_id is limited to 0 through 255.
        /// </summary>
        public byte camp_id;
        public const int PROTOCOL_TYPE = 1103;

        public JoinCamp()
            : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            camp_id = 0;
        }

        public override object Clone()
        {
            JoinCamp ret = new JoinCamp();
            ret.roleid = this.roleid;
            ret.uclient_sid = this.uclient_sid;
            ret.camp_id = this.camp_id;
            return ret;
        }

        public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.camp_id);
            return os;
        }

        public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.camp_id);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Returns true for negative sizes or sizes up to 256.
            return size < 0 || size <= 256;
        }

    }
}
